/*
 * Builds legacy .xls workbooks with NPOI's HSSF model from jagged object arrays, WinForms
 * ListViews or DataTables, and then saves, serializes or loads them. Each addSheet overload
 * creates a named sheet through escapeSheetName, writes an optional header row and then data rows,
 * and opens an extra numbered sheet once its row counter reaches MaximumNumberOfRowsPerSheet. It
 * then autosizes the columns and makes the sheet it last wrote active. Styles are created from the
 * same Workbook instance that all methods share. outputFile and the static helpers serialize that
 * workbook, and outputFile can first append a timestamp row to the first sheet.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace Export
{
    public class ExcelWorkbook : IDisposable
    {
        /// <summary>
        /// The Max number of rows per sheet is actually 65536 - this could be configurable.
        /// </summary>
        private const int MaximumNumberOfRowsPerSheet = 65500;
        /// <summary>
        /// Escaped sheet names are cut to this many characters, and split-sheet names such as "Name
        /// - 2" are cut the same way because the suffix is added before escaping.
        /// </summary>
        private const int MaximumSheetNameLength = 25;

        /// <summary>
        /// Backing field for Workbook. Every method reads and writes the workbook through the
        /// property, so replacing it swaps the target of all later calls.
        /// </summary>
        private IWorkbook wb;
        /// <summary>
        /// The public setter is what readXLSFile uses to swap a loaded workbook in for the empty
        /// one the constructor made.
        /// </summary>
        public IWorkbook Workbook
        {
            get { return wb; }
            set { wb = value; }
        }

        public ExcelWorkbook()
        {
            Workbook = new HSSFWorkbook();
        }

        /// <summary>
        /// Removes or replaces characters that Excel forbids in sheet names, then truncates the
        /// result. For example, "Sales/Q1: [Draft]?" becomes "Sales-Q1: [Draft]?", then "Sales-Q1:
        /// [Draft]", and finally "Sales-Q1 Draft" (14 characters, so it is not cut). The same
        /// escaping is applied before every CreateSheet, GetSheet and SetSheetOrder lookup, so the
        /// raw name and its stored form always match.
        /// </summary>
        public string escapeSheetName(string sheetName)
        {
            string temp_sheetName = sheetName.Replace("/", "-")
                            .Replace("\\", " ")
                            .Replace("?", string.Empty)
                            .Replace("*", string.Empty)
                            .Replace("[", string.Empty)
                            .Replace("]", string.Empty)
                            .Replace(":", string.Empty);
            if (temp_sheetName.Length > MaximumSheetNameLength)
                temp_sheetName = temp_sheetName.Substring(0, MaximumSheetNameLength);
            return temp_sheetName;
        }

        /// <summary>
        /// Always creates a new sheet and puts the ListView column captions on row 0. If the name
        /// is already taken, NPOI throws and nothing here catches it.
        /// </summary>
        protected ISheet createHeaderRow(ListView exportData, string sheetName,
                                         ICellStyle headerRowStyle)
        {
            ISheet sheet = Workbook.CreateSheet(escapeSheetName(sheetName));
            IRow headerRow = sheet.CreateRow(0);
            int cellIndex = 0;
            foreach (ColumnHeader column in exportData.Columns)
            {
                ICell cell = headerRow.CreateCell(cellIndex++);
                cell.SetCellValue(column.Text);
                if (headerRowStyle != null)
                    cell.CellStyle = headerRowStyle;
            }

            return sheet;
        }

        /// <summary>
        /// Unlike the ListView overload, this one reuses an existing sheet when CreateSheet fails
        /// with NPOI's duplicate-name message. The check compares the exception text exactly, so
        /// any other wording is rethrown.
        /// </summary>
        protected ISheet createHeaderRow(object[] headers, string sheetName,
                                         ICellStyle headerRowStyle)
        {
            ISheet sheet = null;
            try
            {
                sheet = Workbook.CreateSheet(escapeSheetName(sheetName));
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The workbook already contains a sheet of this name"))
                {
                    sheet = Workbook.GetSheet(escapeSheetName(sheetName));
                }
                else
                {
                    Console.WriteLine(string.Empty);
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                    throw (e);
                }
            }
            try
            {
                // The header goes just after the sheet's last row, so on a reused sheet it lands
                // below the content already there.
                IRow headerRow = sheet.CreateRow(sheet.LastRowNum + 1);
                int cellIndex = 0;
                foreach (object column in headers)
                {
                    try
                    {
                        ICell cell = headerRow.CreateCell(cellIndex++);
                        if (headerRowStyle != null)
                            cell.CellStyle = headerRowStyle;
                        // Each header value is written with its native cell type, so numbers and
                        // dates in a header stay numeric. Any other type falls back to ToString. A
                        // null entry reaches that fallback.
                        if (column is string)
                        {
                            cell.SetCellValue((string)column);
                        }
                        else if (column is DateTime)
                        {
                            cell.SetCellValue((DateTime)column);
                        }
                        else if (column is bool)
                        {
                            cell.SetCellValue((bool)column);
                        }
                        else if (column is double)
                        {
                            cell.SetCellValue((double)column);
                        }
                        else if (column is float)
                        {
                            cell.SetCellValue((float)column);
                        }
                        else if (column is decimal)
                        {
                            cell.SetCellValue((double)(decimal)column);
                        }
                        else if (column is int)
                        {
                            cell.SetCellValue((int)column);
                        }
                        else
                        {
                            cell.SetCellValue(column.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(string.Empty);
                        Console.WriteLine(e.Message);
                        Console.WriteLine(e.StackTrace);
                        throw (e);
                    }

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Empty);
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                throw (e);
            }

            return sheet;
        }

        /// <summary>
        /// Appends one row after the sheet's current last row and writes each value with its native
        /// type. int is tested first, then string, date, bool and floating types. A null value
        /// still gets a created cell, but it is left blank.
        /// </summary>
        protected IRow createRow(object[] rowdata, ISheet sheet, ICellStyle rowStyle)
        {
            IRow dataRow = sheet.CreateRow(sheet.LastRowNum + 1);
            try
            {
                int cellIndex = 0;
                foreach (object cellData in rowdata)
                {
                    ICell dataCell = dataRow.CreateCell(cellIndex++);
                    if (rowStyle != null)
                        dataCell.CellStyle = rowStyle;
                    if (cellData is int)
                    {
                        dataCell.SetCellValue((int)cellData);
                    }
                    else if (cellData is string)
                    {
                        dataCell.SetCellValue((string)cellData);
                    }
                    else if (cellData is DateTime)
                    {
                        dataCell.SetCellValue((DateTime)cellData);
                        // Replaces any rowStyle with a fresh date style on every DateTime cell, so
                        // dates show as day, month abbreviation and two-digit year instead of a
                        // serial number.
                        dataCell.CellStyle = createDateStyle(@"ddMMMyy");
                    }
                    else if (cellData is bool)
                    {
                        dataCell.SetCellValue((bool)cellData);
                    }
                    else if (cellData is double)
                    {
                        dataCell.SetCellValue((double)cellData);
                    }
                    else if (cellData is float)
                    {
                        dataCell.SetCellValue((float)cellData);
                    }
                    else if (cellData is decimal)
                    {
                        dataCell.SetCellValue((double)(decimal)cellData);
                    }
                    else if (cellData == null)
                    {
                        continue;
                    }
                    else
                    {
                        dataCell.SetCellValue(cellData.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Empty);
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                throw (e);
            }

            return dataRow;
        }

        /// <summary>
        /// The first array entry is the header row, and the remaining entries are data rows. An
        /// index of -1 or lower leaves the sheet where CreateSheet put it. Otherwise the sheet with
        /// the base name is moved to that position.
        /// </summary>
        public void addSheet(object[][] exportData, string sheetName, int index)
        {
            try
            {
                ICellStyle headerRowStyle = createHeaderStyle();

                object[] exportDataHeadersArray = new object[0];
                if (exportData != null && exportData.Length > 0)
                    exportDataHeadersArray = exportData[0];

                // exportData[0] is read directly, so a null or empty array fails here and ends up
                // in the outer catch, which rethrows.
                ISheet sheet = createHeaderRow(exportData[0], sheetName, headerRowStyle);
                // count numbers the sheets and rowsInSheet counts rows including the header. With
                // the limit of 65500, the first sheet holds the header plus 65499 data rows, and
                // the next row opens "Name - 2" with its own header.
                int count = 1;
                int rowsInSheet = 1;
                for (int i = 1; i < exportData.Length; i++)
                {
                    if (rowsInSheet >= MaximumNumberOfRowsPerSheet)
                    {
                        count++;
                        rowsInSheet = 1; // Start massively long sheets at 1 so headers still repeat.
                        sheet = createHeaderRow(exportData[0], sheetName + " - " + count.ToString(), headerRowStyle);
                    }
                    createRow(exportData[i], sheet, null);
                    rowsInSheet++;
                }

                // Only the sheet held in sheet at this point is autosized and activated, which is
                // the last split sheet when the data overflowed.
                autosize(sheet);
                if (index > -1)
                    Workbook.SetSheetOrder(escapeSheetName(sheetName), index);
                Workbook.SetActiveSheet(Workbook.GetSheetIndex(sheet));
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Empty);
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                throw (e);
            }
        }

        /// <summary>
        /// Writes the header from the ListView columns, then each item's sub-item text as string
        /// cells starting at row 1. Overflow opens "Name - 2", "Name - 3" and so on, each with its
        /// header on row 0.
        /// </summary>
        public void addSheet(ListView exportData, string sheetName)
        {
            ICellStyle headerRowStyle = createHeaderStyle();

            ISheet sheet = createHeaderRow(exportData, sheetName, headerRowStyle);
            int count = 1, activeSheet = 1;
            foreach (ListViewItem item in exportData.Items)
            {
                if (count >= MaximumNumberOfRowsPerSheet)
                {
                    activeSheet++;
                    count = 1; // Start massively long sheets at 1 so headers still repeat.
                    sheet = createHeaderRow(exportData, sheetName + " - " + activeSheet.ToString(), headerRowStyle);
                }
                IRow dataRow = sheet.CreateRow(count++);
                int cellIndex = 0;
                // Sub-items beyond the column count are skipped, so every row is at most as wide
                // as the header.
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    //make sure we don't try making more cells than we have...
                    if (cellIndex < exportData.Columns.Count)
                    {
                        ICell dataCell = dataRow.CreateCell(cellIndex++);
                        dataCell.SetCellValue(subItem.Text);
                    }

                }
            }

            autosize(sheet);
            Workbook.SetActiveSheet(Workbook.GetSheetIndex(sheet));
        }
        /// <summary>
        /// Resets rowIndex to 0 and increments sheetCount through the ref parameters. The caller's
        /// counters stay in step with the sheet just created. A duplicate name makes CreateSheet
        /// throw before either counter matters.
        /// </summary>
        protected ISheet createNewSheet(string sheetName, ref int sheetCount, ref int rowIndex)
        {
            rowIndex = 0;
            sheetCount = sheetCount + 1;
            return Workbook.CreateSheet(escapeSheetName(sheetName));
        }
        /// <summary>
        /// Writes the DataTable column names on rowIndex and advances it by one, so the following
        /// rows are placed below the header.
        /// </summary>
        protected void createHeaderRow(ISheet sheet, DataTable exportData, ICellStyle headerRowStyle, ref int rowIndex)
        {
            IRow headerRow = sheet.CreateRow(rowIndex);
            rowIndex = rowIndex + 1;
            for (int i = 0; i < exportData.Columns.Count; i++)
            {
                ICell cell = headerRow.CreateCell(i);
                cell.SetCellValue(exportData.Columns[i].ColumnName);
                if (headerRowStyle != null)
                    cell.CellStyle = headerRowStyle;
            }
        }

        /// <summary>
        /// Same as the styled overload with no per-cell formats, so every row and column of the
        /// table is written.
        /// </summary>
        public void addSheet(DataTable exportData, string sheetName,
                            DateTime? startDate, DateTime? endDate)
        {
            addSheet(exportData, sheetName, null, startDate, endDate);
        }

        /// <summary>
        /// formatArray, when given, is indexed [row][column] in step with the table rows. Rows past
        /// its length and columns past a row's list length are not written at all, and a null style
        /// entry leaves the cell's default style.
        /// </summary>
        public void addSheet(DataTable exportData, string sheetName, List<List<ICellStyle>> formatArray,
                            DateTime? startDate, DateTime? endDate)
        {
            ICellStyle headerRowStyle = createHeaderStyle();

            int rowIndex = 0;
            int sheetCount = 0;
            ISheet sheet = null;
            try
            {
                // A duplicate sheet name shows an error box and returns before anything is
                // written.
                sheet = createNewSheet(sheetName, ref sheetCount, ref rowIndex);
            }
            catch (ArgumentException ex)
            {
                if(ex.Message.Contains("The workbook already contains a sheet of this name"))
                {
                    CustomMessageBox.ShowBox("Error", "The workbook already contains a sheet of this name (\"" + sheetName + "\").", true);
                    return;
                }
            }
            createHeaderRow(sheet, exportData, headerRowStyle, ref rowIndex);

            // The optional start and end dates go on their own rows under the header, as text in
            // yyyy/MM/dd form. Column 0 holds the label and column 1 the date.
            if (startDate != null)
            {
                IRow dateRow = sheet.CreateRow(rowIndex);
                rowIndex++;
                ICell dateLabel = dateRow.CreateCell(0);
                dateLabel.SetCellValue("Start Date:");
                ICell dateData = dateRow.CreateCell(1);
                dateData.SetCellValue(((DateTime)startDate).ToString(@"yyyy/MM/dd"));
            }

            if (endDate != null)
            {
                IRow dateRow = sheet.CreateRow(rowIndex);
                rowIndex++;
                ICell dateLabel = dateRow.CreateCell(0);
                dateLabel.SetCellValue("End Date:");
                ICell dateData = dateRow.CreateCell(1);
                dateData.SetCellValue(((DateTime)endDate).ToString(@"yyyy/MM/dd"));
            }

            for (int i = 0; i < exportData.Rows.Count; i++)//make it one row at a time
            {
                if (formatArray == null || i < formatArray.Count)
                {
                    // rowIndex counts the header and date rows too. Once it reaches the limit, a
                    // new sheet is created and gets a repeated header, but not the date rows.
                    if (rowIndex >= MaximumNumberOfRowsPerSheet)
                    {
                        try
                        {
                            // sheetCount is 1 after the first sheet, so the first overflow sheet
                            // is named "Name - 1" and the next is "Name - 2". The name is built
                            // before createNewSheet increments the counter.
                            sheet = createNewSheet(sheetName + " - " + sheetCount.ToString(), ref sheetCount, ref rowIndex);
                        }
                        catch (ArgumentException ex)
                        {
                            if (ex.Message.Contains("The workbook already contains a sheet of this name"))
                            {
                                CustomMessageBox.ShowBox("Error", "The workbook already contains a sheet of this name (\"" + sheetName + " - " + sheetCount.ToString() + "\").", true);
                                return;
                            }
                        }
                        createHeaderRow(sheet, exportData, headerRowStyle, ref rowIndex);
                    }
                    IRow dataRow = sheet.CreateRow(rowIndex++);

                    for (int j = 0; j < exportData.Columns.Count; j++)
                    {
                        if (formatArray == null || j < formatArray[i].Count)
                        {
                            ICell dataCell = dataRow.CreateCell(j);

                            if (formatArray != null)
                            {
                                if (formatArray[i][j] != null)
                                    dataCell.CellStyle = formatArray[i][j];
                            }
                            // Only string, double and int values are written. Other types,
                            // including DBNull, leave the created cell empty apart from any style.
                            if (exportData.Rows[i].ItemArray[j] is string)
                                dataCell.SetCellValue(exportData.Rows[i].ItemArray[j].ToString());
                            else if (exportData.Rows[i].ItemArray[j] is double)
                                dataCell.SetCellValue((double)exportData.Rows[i].ItemArray[j]);
                            else if (exportData.Rows[i].ItemArray[j] is int)
                                dataCell.SetCellValue((int)exportData.Rows[i].ItemArray[j]);
                        }
                    }
                }
            }
            autosize(sheet);
            Workbook.SetActiveSheet(Workbook.GetSheetIndex(sheet));
        }

        /// <summary>
        /// Writes the rows as given with no header row, so dataArr[0] is treated as ordinary data.
        /// formatArr is a parallel [row][column] style array. Rows or cells missing from it keep
        /// the default style. Overflow sheets are named as in the DataTable overload and get no
        /// header.
        /// </summary>
        public void addSheet(object[][] dataArr, string sheetName, ICellStyle[][] formatArr)
        {
            int rowIndex = 0;
            int sheetCount = 0;
            ISheet sheet = null;
            try
            {
                sheet = createNewSheet(sheetName, ref sheetCount, ref rowIndex);
            }
            catch (ArgumentException ex)
            {
                if (ex.Message.Contains("The workbook already contains a sheet of this name"))
                {
                    CustomMessageBox.ShowBox("Error", "The workbook already contains a sheet of this name (\"" + sheetName + "\").", true);
                    return;
                }
            }
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (rowIndex >= MaximumNumberOfRowsPerSheet)
                {
                    try
                    {
                        sheet = createNewSheet(sheetName + " - " + sheetCount.ToString(), ref sheetCount, ref rowIndex);
                    }
                    catch (ArgumentException ex)
                    {
                        if (ex.Message.Contains("The workbook already contains a sheet of this name"))
                        {
                            CustomMessageBox.ShowBox("Error", "The workbook already contains a sheet of this name (\"" + sheetName + " - " + sheetCount.ToString() + "\").", true);
                            return;
                        }
                    }
                }
                IRow dataRow = sheet.CreateRow(rowIndex);

                for (int j = 0; j < dataArr[i].Length; j++)
                {
                    ICell dataCell = dataRow.CreateCell(j);
                    ICellStyle style = null;

                    // Both lookups go through NORMETOArray.getItemAtIndex, and a style is applied
                    // only when the row array and the cell style returned are both non-null.
                    if (NORMETOArray.getItemAtIndex(formatArr, i) != null && NORMETOArray.getItemAtIndex(formatArr[i], j) != null)
                        style = formatArr[i][j];

                    if (style != null)
                        dataCell.CellStyle = formatArr[i][j];
                    // As in the DataTable overload, only string, double and int values are
                    // written, and other types leave the cell blank.
                    if (dataArr[i][j] is string)
                        dataCell.SetCellValue(dataArr[i][j].ToString());
                    else if (dataArr[i][j] is double)
                        dataCell.SetCellValue((double)dataArr[i][j]);
                    else if (dataArr[i][j] is int)
                        dataCell.SetCellValue((int)dataArr[i][j]);
                }
                // rowIndex only advances after a row is finished. createNewSheet resets it to 0,
                // so each overflow sheet starts filling at its first row.
                rowIndex++;
            }
            autosize(sheet);
            Workbook.SetActiveSheet(Workbook.GetSheetIndex(sheet));
        }

        /// <summary>
        /// Each call registers a new style and font in the workbook: a thin bottom border with bold
        /// text. Every addSheet call therefore adds one more pair.
        /// </summary>
        protected ICellStyle createHeaderStyle()
        {
            ICellStyle headerRowStyle = Workbook.CreateCellStyle();
            headerRowStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;

            IFont headerRowFont = Workbook.CreateFont();
            headerRowFont.Boldweight = (short)FontBoldWeight.Bold;
            headerRowStyle.SetFont(headerRowFont);

            return headerRowStyle;
        }

        /// <summary>
        /// The format string is registered with the workbook's data-format table, and the resulting
        /// style is what Excel uses to display a cell's numeric date value.
        /// </summary>
        protected ICellStyle createDateStyle(string format)
        {
            ICellStyle dateStyle = Workbook.CreateCellStyle();
            IDataFormat dataFormat = Workbook.CreateDataFormat();
            dateStyle.DataFormat = dataFormat.GetFormat(format);

            return dateStyle;
        }

        /// <summary>
        /// The column count comes from the first row of the sheet, which is the header in most
        /// overloads. Columns that only appear in later, wider rows are not autosized.
        /// </summary>
        private void autosize(ISheet sheet)
        {
            for (int i = 0; i < sheet.GetRow(sheet.FirstRowNum).LastCellNum; i++)
            {
                sheet.AutoSizeColumn(i);
            }
        }

        /// <summary>
        /// Consolidates a ListView into a DataTable for export to Excel.
        /// </summary>
        /// <param name="exportData">The data to be added to the sheet</param>
        /// <param name="sheetName">The name of the new sheet</param>
        /// <returns>Returns the ListView's data as a DataTable.</returns>
        public DataTable convertToDataTable(ListView exportData, string sheetName)
        {
            // The DataTable is named with the escaped sheet name. Its columns use the ListView
            // captions, and every value is stored as text.
            DataTable dataTable = new DataTable(escapeSheetName(sheetName));
            foreach (ColumnHeader column in exportData.Columns)
            {
                DataColumn dataTableColumn = new DataColumn(column.Text);
                dataTable.Columns.Add(dataTableColumn);
            }
            foreach (ListViewItem item in exportData.Items)
            {
                List<object> cellData = new List<object>();
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    cellData.Add(subItem.Text);
                DataRow dataTableRow = dataTable.NewRow();
                // ItemArray is set positionally. An item with fewer sub-items leaves the remaining
                // columns at their defaults, while one with more sub-items than columns makes the
                // assignment throw.
                dataTableRow.ItemArray = cellData.ToArray();
                dataTable.Rows.Add(dataTableRow);
            }

            return dataTable;
        }

        /// <summary>
        /// Saves through the main overload and discards whether the file was written.
        /// </summary>
        public void outputFile(string reportname)
        {
            bool temp;
            outputFile(reportname, out temp);
        }

        /// <summary>
        /// fileSaved is true only after Workbook.Write completes. A cancelled dialog or a caught
        /// IOException leaves it false.
        /// </summary>
        public void outputFile(string reportname, out bool fileSaved)
        {
            fileSaved = false;

            // The default name is a fixed prefix, the report name and the current short date, with
            // any slashes from the date changed to dashes. This keeps the suggested name from
            // containing path separators.
            string filename = string.Format(@"GarteLix-" + reportname + @"-{0:d}.xls", DateTime.Now).Replace("/", "-");
            bool ignoreSaveFileDialog = false;
            // A report name containing a path separator is treated as a full path. The dialog is
            // skipped and the path is written directly, without the timestamp row.
            if (reportname.Contains("/") || reportname.Contains("\\"))
            {
                ignoreSaveFileDialog = true;
                filename = reportname;
            }

            // When the dialog is skipped, the dialog's FileName still carries the path, because
            // the FileStream below always opens that property.
            SaveFileDialog outputFileDialog = new SaveFileDialog();
            outputFileDialog.AddExtension = true;
            outputFileDialog.FileName = filename;
            if ((!ignoreSaveFileDialog) && (!outputFileDialog.ShowDialog().Equals(DialogResult.OK)))
                return;

            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(outputFileDialog.FileName, FileMode.Create);
                // The timestamp row is added to the live workbook, so each dialog-based save of
                // the same instance appends another row.
                if ((!reportname.Contains("/")) && (!reportname.Contains("\\")))
                    generateTimestamp();
                Workbook.Write(fileStream);
                fileSaved = true;
            }
            catch (IOException ex)
            {
                // occurs if file is open already - can't get a handle for file
                MessageBox.Show("File unable to be saved. Please check what processes are running and try again." + Environment.NewLine + Environment.NewLine + "Exception Details:" + Environment.NewLine + ex.ToString());
            }
            finally
            {
                // Runs on success, on the caught IOException and on any other exception that
                // propagates, so the handle is released before the caller sees the result.
                if (fileStream != null)
                {
                    fileStream.Flush();
                    fileStream.Close();
                }

            }
        }

        /// <summary>
        /// Writes "Report generated on" plus the current local time into column 0 of a new row just
        /// below the last used row of the sheet at index 0.
        /// </summary>
        protected void generateTimestamp()
        {
            // add a new row to the first sheet below where the normal content is generated and put timestamp in column 0
            ISheet firstSheet = Workbook.GetSheetAt(0);
            firstSheet.CreateRow(firstSheet.LastRowNum + 1).CreateCell(0).SetCellValue(@"Report generated on " + DateTime.Now.ToString());
        }

        /// <summary>
        /// Serializes the current workbook state into a byte array without adding a timestamp row.
        /// </summary>
        public byte[] GetBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Workbook.Write(ms);
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            if (Workbook != null)
            {
            }
        }

        /// <summary>
        /// Reads an existing .xls from disk into a new wrapper. The empty workbook made by the
        /// constructor is replaced through the Workbook setter.
        /// </summary>
        public static ExcelWorkbook readXLSFile(string filename)
        {
            FileStream inputStream = null;
            try
            {
                inputStream = new FileStream(filename, FileMode.OpenOrCreate);
            }
            catch (IOException e)
            {
                throw e;
            }
            
            HSSFWorkbook wb = new HSSFWorkbook(inputStream);
            // The stream is closed once HSSFWorkbook has parsed it, so the loaded workbook does
            // not hold the file open.
            inputStream.Close();

            ExcelWorkbook excelWorkbook = new ExcelWorkbook();
            excelWorkbook.Workbook = wb;

            return excelWorkbook;
        }

        /// <summary>
        /// Writes the given wrapper's workbook to filename. FileMode.Create replaces any existing
        /// file, and no timestamp row is added.
        /// </summary>
        public static void writeXLSFile(ExcelWorkbook wb, string filename)
        {
            FileStream outputStream = new FileStream(filename, FileMode.Create);
            wb.Workbook.Write(outputStream);
            outputStream.Flush();
            outputStream.Close();

        }

    }
}
