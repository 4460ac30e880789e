/*
 * Exports tabular data to CSV from a ListView, a jagged string array or a DataGridView. Overloads
 * that take one audit wrapper put it into a list with ValneVo.Add and forward to the overload
 * taking a list, so each family ends in one method that does the work. That method asks for a path
 * with a SaveFileDialog unless told to autosave. It records audit entries through
 * AuditLog_RecordAction.convertAndAdd2, builds the text in a StringBuilder and writes it with
 * File.WriteAllText, showing any exception in a message box. validateStrCSV escapes the cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    public class Utilities2
    {
        //For printing out listviews
        public static void printToFile(ListView lv, string name,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, AuditLog_RecordAction.AddWrapper alAddWrapLV)
        {
            // Starts null and is passed by ref, so ValneVo.Add can create the list that the
            // list-taking overload then receives.
            List<AuditLog_RecordAction.AddWrapper> alAddWrapListLV = null;
            ValneVo.Add(ref alAddWrapListLV, alAddWrapLV);

            printToFile(lv, name, alAddWrapFileName, alAddWrapListLV);
        }

        public static void printToFile(ListView lv, string name,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, List<AuditLog_RecordAction.AddWrapper> alAddWrapListLV)
        {
            // Forwards with null additional_data, so only the header and item rows are written.
            printToFile(lv, name, null, alAddWrapFileName, alAddWrapListLV);
        }

        public static void printToFile(ListView lv, string name, string[][] additional_data,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, AuditLog_RecordAction.AddWrapper alAddWrapLV)
        {
            List<AuditLog_RecordAction.AddWrapper> alAddWrapListLV = null;
            ValneVo.Add(ref alAddWrapListLV, alAddWrapLV);

            printToFile(lv, name, additional_data, alAddWrapFileName, alAddWrapListLV);
        }

        public static void printToFile(ListView lv, string name, string[][] additional_data,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, List<AuditLog_RecordAction.AddWrapper> alAddWrapListLV)
        {
            // A null ListView returns before any dialog or audit entry.
            if (lv == null) { return; } //No List View Set
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            DateTime dt = DateTime.Now;
            saveFileDialog1.AddExtension = true;
            // Suggests the name directly followed by the date in MM_dd_yyyy form and .csv, with no
            // separator between name and date.
            saveFileDialog1.FileName = name + dt.ToString("MM_dd_yyyy") + ".csv";
            if (!saveFileDialog1.ShowDialog().Equals(DialogResult.OK)) { return; }

            // Audit entries are recorded only after the user confirms and before the write, so a
            // failed write still leaves them logged.
            AuditLog_RecordAction.convertAndAdd2(alAddWrapFileName, DataActionType.Copy, "Copying", "to CSV file name");

            AuditLog_RecordAction.convertAndAdd2(alAddWrapListLV, DataActionType.Copy, "Copying", "to file");

            try
            {
                // The column count fixes the width of the header and of every item row.
                int numCols = lv.Columns.Count;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                //Make Title Row
                for (int col = 0; col < numCols; col++)
                {
                    sb.Append(validateStrCSV(lv.Columns[col].Text));
                    if (col != numCols - 1)
                    { //don't do on last column
                        sb.Append(',');
                    }
                }
                sb.AppendLine();

                for (int i = 0; i < lv.Items.Count; i++) //for all items
                {
                    // Items with fewer subitems than columns get empty fields that still carry
                    // their commas, e.g. three columns and one subitem give a,,
                    for (int c_index = 0; c_index < numCols; c_index++) //for all columns
                    {
                        //Check if sub item exists for this column
                        if (lv.Items[i].SubItems.Count > c_index)
                        {
                            sb.Append(validateStrCSV(lv.Items[i].SubItems[c_index].Text)); //get next item
                        }
                        if (c_index != numCols - 1)
                        { //don't do on last column
                            sb.Append(',');
                        }
                    }
                    sb.AppendLine();
                }

                //appends array with every string in each parent entry
                if (additional_data != null)
                {
                    // Extra rows follow the item rows; each additional_data entry must be
                    // non-null.
                    for (int j = 0; j < additional_data.Length; j++)
                    {
                        for (int k = 0; k < additional_data[j].Length; k++)
                        {
                            sb.Append(validateStrCSV(additional_data[j][k]));
                            if (k != numCols - 1) { sb.Append(','); } //not on last column
                        }
                        sb.AppendLine();
                    }
                }
                // Writes to the chosen path, replacing any existing file.
                System.IO.File.WriteAllText(saveFileDialog1.FileName, sb.ToString());
            }
            catch (Exception err) { MessageBox.Show("Error Writing File. " + err); }
        }

        //validate strings
        public static string validateStrCSV(string temp)
        {
            // A null cell becomes an empty field.
            if (temp == null) { return ""; }
            // Double quotes become single quotes, so a quoted field never needs doubled quotes
            // inside; say "hi" becomes say 'hi'.
            temp = temp.Replace('"', '\'');
            //If a string contains a comma(,) or a newline, then everything needs to be quoted as per spec.
            if (temp.IndexOf('\r') != -1 || temp.IndexOf('\n') != -1 || temp.IndexOf(',') != -1)
            {
                // Only values holding a comma, CR or LF are wrapped, e.g. a,b becomes "a,b" while
                // ab stays bare.
                return "\"" + temp + "\"";
            }
            return temp;
        }


        public static void printToFile(string[] title, string[][] data, string name, bool autoSave)
        {
            // The casts select the list-taking overload directly, since bare nulls would fit both
            // it and the single-wrapper overload.
            printToFile(title, data, name, autoSave, (AuditLog_RecordAction.AddWrapper)null, (List<AuditLog_RecordAction.AddWrapper>)null);
        }

        public static void printToFile(string[] title, string[][] data, string name, bool autoSave,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, AuditLog_RecordAction.AddWrapper alAddWrapData)
        {
            List<AuditLog_RecordAction.AddWrapper> alAddWrapListData = null;
            ValneVo.Add(ref alAddWrapListData, alAddWrapData);

            printToFile(title, data, name, autoSave, alAddWrapFileName, alAddWrapListData);
        }

        public static void printToFile(string[] title, string[][] data, string name, bool autoSave,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, List<AuditLog_RecordAction.AddWrapper> alAddWrapListData)
        {
            // With autoSave, name is used unchanged as the full output path and no dialog appears.
            if (!autoSave)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                DateTime dt = DateTime.Now;
                saveFileDialog1.AddExtension = true;
                // A null name leaves just the date and .csv as the suggested file name.
                saveFileDialog1.FileName = (name ?? string.Empty) + dt.ToString("MM_dd_yyyy") + ".csv";
                saveFileDialog1.Filter = "CSV (Comma delimited) (*.csv)|*.csv";

                if (!saveFileDialog1.ShowDialog().Equals(DialogResult.OK)) { return; }

                // From here on, name holds the chosen path, which the write below uses.
                name = saveFileDialog1.FileName;
            }

            AuditLog_RecordAction.convertAndAdd2(alAddWrapFileName, DataActionType.Copy, "Copying", "to CSV file name");

            AuditLog_RecordAction.convertAndAdd2(alAddWrapListData, DataActionType.Copy, "Copying", "to CSV file");

            try
            {
                StringBuilder sb = new StringBuilder();

                // Title cells go out unescaped, unlike data cells; a null title writes no header
                // row.
                if (title != null)
                {
                    for (int i = 0; i < title.Length; i++)
                    {
                        sb.Append(title[i]);
                        if (i != title.Length - 1)
                        {
                            sb.Append(',');
                        }
                    }
                    sb.AppendLine();
                }
                //Should end with a Title row.

                for (int i = 0; i < data.Length; i++)
                {
                    // Null rows are skipped without a blank line. A null data array throws inside
                    // the try and ends in the error message box.
                    if (data[i] != null)
                    {
                        for (int j = 0; j < data[i].Length; j++)
                        {
                            sb.Append(validateStrCSV(data[i][j]));
                            // Separators follow each row's own length, so rows of different widths
                            // stay ragged: {"a"} and {"b","c"} give a and b,c.
                            if (j != data[i].Length - 1) { sb.Append(','); }
                        }
                        sb.AppendLine();
                    }
                }

                System.IO.File.WriteAllText(name, sb.ToString());
            }
            catch (Exception err) { MessageBox.Show("Error Writing File. " + err); }

        }

        //Use for dataGirdView rather than listView
        public static void printToFile(DataGridView dgv, string name,
            AuditLog_RecordAction.AddWrapper alAddWrapFileName, AuditLog_RecordAction.AddWrapper alAddWrapDgv)
        {
            // A null grid returns before any dialog.
            if (dgv == null) { return; } //No DataGridView Set
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            DateTime dt = DateTime.Now;
            saveFileDialog1.AddExtension = true;
            // Unlike the other overloads, an underscore separates name and date, and yyy prints
            // the year with at least three digits.
            saveFileDialog1.FileName = name + dt.ToString("_MM_dd_yyy") + ".csv";

            if (!(saveFileDialog1.ShowDialog() == DialogResult.OK)) return;
            try
            {
                StringBuilder sb = new StringBuilder();
                int numCols = dgv.Columns.Count;

                //Make Title Row
                for (int col = 0; col < numCols; col++)
                {
                    // Header text is written unescaped.
                    sb.Append(dgv.Columns[col].HeaderText);
                    if (col != numCols - 1)
                    { //don't do on last column
                        sb.Append(',');
                    }
                }

                sb.AppendLine();

                for (int i = 0; i < dgv.Rows.Count; i++) //for all rows
                {
                    for (int c_index = 0; c_index < numCols; c_index++) //for all columns
                    {
                        // Null cell values leave an empty field; other values go through ToString
                        // and validateStrCSV.
                        if (dgv[c_index, i].Value != null)
                            sb.Append(validateStrCSV(dgv[c_index, i].Value.ToString())); //get next item
                        if (c_index != numCols - 1)
                        { //don't do on last column
                            sb.Append(',');
                        }
                    }

                    sb.AppendLine();
                }

                System.IO.File.WriteAllText(saveFileDialog1.FileName, sb.ToString());
            }
            catch (Exception err) { MessageBox.Show("Error: " + err); }

            // Here audit entries come after the write attempt, so they are recorded even when the
            // write failed, but not when the dialog was cancelled.
            AuditLog_RecordAction.convertAndAdd2(alAddWrapFileName, DataActionType.Copy, "Copying", "to CSV file name");

            AuditLog_RecordAction.convertAndAdd2(alAddWrapDgv, DataActionType.Copy, "Copying", "to CSV file");
        }
    }
}
