/*
 * Builds a WPF FlowDocument holding the current company schedule as a table, then prints it,
 * optionally after a preview window. PrintSchedule builds the document first, sizes its pages from
 * stored printer settings or from the print dialog, computes the page count, runs the optional
 * preview and prints, retrying once with a local print queue. The builder picks one of three
 * layouts: regular (nine columns, one row per appointment), daily display view (Time plus one
 * column per schedule) or weekly display view (Time plus seven day columns). It then walks time
 * slots from the company start time to the end time in steps chosen by CalcIntervalGCD, handing
 * each slot to the row builders. The class reads _companySchedule and the global Scheduler view
 * model throughout, and _cancelPrint carries the preview result from the Print button handler back
 * to OpenPrintPreview.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using IxraRio.ViewModels;
using normeto.libs;
using normeto.opti.utilities;

#endregion

namespace IxraRio {
    /// <summary>
    /// Each instance prints one CompanySchedule; the layout also depends on
    /// Scheduler.MainViewModel's selected view, date, employee and location at the moment
    /// PrintSchedule is called.
    /// </summary>
    public class SchedulePrinter {
        #region Declared

        /// <summary>
        /// Preview window markup: a grid with the document reader in a star-sized row and a 40-unit
        /// button row. OpenPrintPreview looks up the controls by the names docView and btnPrint,
        /// and the button handler walks Button to Grid to Window through Parent, so renaming or
        /// re-nesting these elements breaks the preview.
        /// </summary>
        private const string PrintPreviewWindowXaml = "<Window\r\n            xmlns ='http://schemas.microsoft.com/netfx/2007/xaml/presentation'\r\n            xmlns:x ='http://schemas.microsoft.com/winfx/2006/xaml'\r\n            Title ='Print Preview'\r\n            Height ='900' Width ='800'\r\n            WindowStartupLocation ='CenterOwner'>\r\n                <Grid>\r\n                    <Grid.RowDefinitions>\r\n                        <RowDefinition Height='20*' />\r\n                        <RowDefinition Height='40'/>\r\n                    </Grid.RowDefinitions>\r\n                    <FlowDocumentReader Name='docView' Grid.Row='0'/>\r\n                    <Button Content='Print' Name='btnPrint' Grid.Row='1' FontSize='16.0'/>\r\n                </Grid>\r\n         </Window>";

        /// <summary>
        /// Column count of the regular layout; it has to equal the nine header cells and the nine
        /// cells that BuildTableRowInternal adds, and it also sets the span of the weekly day
        /// heading rows.
        /// </summary>
        private const int RegularPrintColumnCount = 9;
        /// <summary>
        /// Set true just before the preview opens and cleared only by the preview's Print button,
        /// so after the modal window closes it tells whether the user chose to print.
        /// </summary>
        private bool _cancelPrint;

        /// <summary>
        /// Source of the employee schedules and of the company start and end times that bound the
        /// printed time rows.
        /// </summary>
        private CompanySchedule _companySchedule;

        #endregion

        public SchedulePrinter(CompanySchedule companySchedule) {
            _companySchedule = companySchedule;
            _cancelPrint = false;
        }

        /// <summary>
        ///     WPF platform does not directly support printing of tables, requiring each cell to be part of the content or visual
        ///     ect.
        /// </summary>
        public void PrintSchedule(bool printScheduleInDisplayView, List<EmployeeSchedule> specificProvidersToPrint = null, int fontSize = 12) {
            // Created up front so its PrintTicket can take the orientation from stored settings
            // even when the dialog itself is never shown.
            var pd = new PrintDialog();
            // The whole document is built before any printer is checked, so a printer error below
            // discards finished work without printing anything.
            var doc = BuildScheduleFlowDocumentForPrinting(printScheduleInDisplayView, specificProvidersToPrint, fontSize);
            // May be null; in that case the settings block below is skipped and the print dialog
            // is always shown.
            var setting = NORMETOAdmin.Admin.getPrinterSettings();

            try {
                // One specific printer name is excluded from the stored paper and orientation
                // settings and goes through the dialog instead.
                if (setting != null && !setting.PrinterName.Contains("solvator\\HP LaserJet 1100")) //if using canvas printer setting, ignore paper/orientation.
                {
                    // Any exception thrown in this block, from the settings or from the driver,
                    // lands in the catch below, which shows a message and prints nothing.
                    setting.GetHdevmode(); // new windows dialogue opens.
                    if (setting.DefaultPageSettings != null) {
                        if (setting.DefaultPageSettings.PrintableArea != null)
                        //according to .net docs, this shouldn't be needed, but it resets the .Landscape thing so that it acts accurately.
                        {
                            var test = setting.DefaultPageSettings.PrintableArea;
                        }

                        // These sizes are provisional, because the second block sets PageWidth and
                        // PageHeight again from the dialog's printable area.
                        doc.PageWidth = setting.DefaultPageSettings.PrintableArea.Width;
                        doc.PageHeight = setting.DefaultPageSettings.PrintableArea.Height;

                        // Setting ColumnWidth to the full page width makes the FlowDocument lay
                        // out as one column per page instead of splitting text into several narrow
                        // columns.
                        doc.ColumnWidth = setting.DefaultPageSettings.PrintableArea.Width;
                        // Copies the stored orientation into the dialog's ticket so that
                        // PrintDocument later uses the same orientation.
                        if (setting.DefaultPageSettings.Landscape)
                            pd.PrintTicket.PageOrientation = PageOrientation.Landscape;
                        else
                            pd.PrintTicket.PageOrientation = PageOrientation.Portrait;
                    }
                }
            }
            catch (Exception) {
                MessageBox.Show("Error!" + Environment.NewLine + Environment.NewLine
                                + "Make sure the following are true:" + Environment.NewLine
                                + "-A printer is selected that is currently connected" + Environment.NewLine
                                + "-You have permissions to send documents to your printer of choice" + Environment.NewLine
                                + "-Your printer drivers are up-to-date",
                    "Printer Error");
                return;
            }

            /* IDocumentPaginatorSource has one prop (DocumentPaginator)
                 * IDocumentPaginatorSource instance (in this case the FlowDocument instance) is for setting the Height/Width. 
                 *  retrieving something with DocumentPaginator is for other methods (print methods, etc).
                 */
            IDocumentPaginatorSource toPrint;
            // Second stage: choose the printer and set the final page size; a failure here also
            // shows the message and ends the print.
            try {
                if (setting != null && !setting.PrinterName.Contains("solvator\\HP LaserJet 1100")) //if using canvas printer setting, ignore paper/orientation.
                {
                    setting.GetHdevmode(); // new windows dialogue opens.
                }

                // The dialog is shown when there are no stored settings, for the excluded printer,
                // or when the admin setting asks for printer selection; cancelling it ends the
                // print without a message.
                if (setting == null || setting.PrinterName.Contains("solvator\\HP LaserJet 1100") || NORMETOAdmin.Admin.getSelectPrint()) {
                    //if using canvas printer setting, ignore paper/orientation.
                    if (pd.ShowDialog() != true)
                        return;
                }

                // Reached on every path that continues, so the dialog's printable area always
                // overrides the sizes taken from the stored settings.
                doc.PageWidth = pd.PrintableAreaWidth;
                doc.PageHeight = pd.PrintableAreaHeight;

                doc.ColumnWidth = pd.PrintableAreaWidth;
            }
            catch (Exception) {
                MessageBox.Show("Error!" + Environment.NewLine + Environment.NewLine
                                + "Make sure the following are true:" + Environment.NewLine
                                + "-A printer is selected that is currently connected" + Environment.NewLine
                                + "-You have permissions to send documents to your printer of choice" + Environment.NewLine
                                + "-Your printer drivers are up-to-date",
                    "Printer Error");
                return;
            }

            // this is important for setting page count to correctly reflect whats in the flowdocument.
            toPrint = doc;
            toPrint.DocumentPaginator.ComputePageCount(); //you have to call ComputePageCount() for the over crap to work. This actually doesn't give you anything you can use to print, though. Just calls to internals to the Paginator class.

            // The preview runs only when enabled by the admin setting; a false result means the
            // user closed it without pressing Print or it failed to open, and in either case
            // nothing is printed.
            if (NORMETOAdmin.Admin.getPrintPreview() && !OpenPrintPreview(toPrint)) // just returns whether cancellation occurred
                return;

            // The preview's reader was showing this same document, so the page count is computed
            // again before the paginator goes to the printer.
            toPrint = doc; // stupid FlowDocuments cause all those Print functions to not fucking work on fucking printer document
            //in PrintPreview window object bla bla
            toPrint.DocumentPaginator.ComputePageCount();

            try {
                // First attempt uses whatever queue the dialog currently holds.
                pd.PrintDocument(toPrint.DocumentPaginator, "Crystal - Schedule Page");
            }
            catch (Exception) {
                // Fallback: when the dialog has no queue, the queue is taken from the local print
                // server by the stored printer name, and printing is tried once more.
                try {
                    if (pd.PrintQueue == null)
                        pd.PrintQueue = new LocalPrintServer().GetPrintQueue(setting.PrinterName);
                    pd.PrintDocument(toPrint.DocumentPaginator, "Crystal - Schedule Page");
                }
                catch (Exception ex) {
                    MessageBox.Show("Error!" + Environment.NewLine + Environment.NewLine
                                    + "Make sure the following are true:" + Environment.NewLine
                                    + "-A printer is selected that is currently connected" + Environment.NewLine
                                    + "-You have permissions to send documents to your printer of choice" + Environment.NewLine
                                    + "-Your printer drivers are up-to-date",
                        "Printer Error");
                    // Only the second failure is logged; the exception from the first attempt is
                    // discarded.
                    Logger.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// Shows the document in a modal window parsed from PrintPreviewWindowXaml. It returns true
        /// only if the window was closed by its Print button; closing it any other way, or any
        /// exception while building or showing it, returns false, and PrintSchedule then cancels.
        /// </summary>
        private bool OpenPrintPreview(IDocumentPaginatorSource paginator) // returns false if cancellation occurred, true if not.
        {
            try {
                // Assumes cancel first, so closing through the title bar or Alt+F4 leaves the flag
                // set and reports a cancellation.
                _cancelPrint = true;
                using (var r = XmlReader.Create(new StringReader(PrintPreviewWindowXaml))) {
                    var w = (Window) XamlReader.Load(r);
                    var docView = (FlowDocumentReader) LogicalTreeHelper.FindLogicalNode(w, "docView");
                    var btnPrint = (Button) LogicalTreeHelper.FindLogicalNode(w, "btnPrint");

                    // The window is shrunk to the primary screen's working area less 20, e.g. a
                    // working area 768 high turns the 900 height into 748.
                    var cur = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                    if (cur.Height < w.Height)
                        w.Height = cur.Height - 20;
                    if (cur.Width < w.Width)
                        w.Width = cur.Width - 20;

                    // The paginator's source is the FlowDocument that PrintSchedule built, so the
                    // preview shows exactly the object that is printed afterwards.
                    docView.Document = (FlowDocument) paginator.DocumentPaginator.Source;
                    docView.IsPrintEnabled = true;
                    docView.ViewingMode = FlowDocumentReaderViewingMode.Scroll;
                    // Starts at the smallest zoom so as much of the wide table as possible is
                    // visible.
                    docView.Zoom = docView.MinZoom;

                    // The handler clears the cancel flag before closing, so ShowDialog returns
                    // with _cancelPrint false and the method reports that printing should go
                    // ahead.
                    btnPrint.Click += (s, e) => {
                        _cancelPrint = false;
                        ((Window) ((Grid) ((Button) s).Parent).Parent).Close();
                    };
                    w.ShowDialog();

                    return !_cancelPrint;
                }
            }
            catch (Exception) {
                // Any failure to parse, find the named controls or show the window counts as a
                // cancellation.
                return false;
            }
        }

        /// <summary>
        /// Builds one table in one row group: a title row, a column header row, optional weekday
        /// heading rows, then the rows produced for each time slot, with thin black borders on
        /// every cell.
        /// </summary>
        private FlowDocument BuildScheduleFlowDocumentForPrinting(bool printScheduleInDisplayView, List<EmployeeSchedule> specificProvidersToPrint = null, int fontSize = 12) {
            var doc = new FlowDocument();
            var docTable = new Table();
            // Zero spacing lets adjacent cell borders meet and form a grid.
            docTable.CellSpacing = 0;

            docTable.Background = Brushes.White;
            docTable.Foreground = Brushes.Black;
            docTable.FontFamily = new FontFamily("Arial");
            docTable.FontWeight = FontWeights.Normal;
            docTable.FontSize = fontSize;
            docTable.TextAlignment = TextAlignment.Left;
            docTable.Padding = new Thickness(15);

            // A non-null specificProvidersToPrint replaces the company list completely, even when
            // it is empty.
            var empSchedules = _companySchedule.EmployeeSchedules.ToList();
            if (specificProvidersToPrint != null)
                empSchedules = specificProvidersToPrint;

            // Reg == patient info, insurance, usually print 9 columns, unless in this case
            var numOfColumnsToPrint = 8;
            // Spans for the title: daily display view gives one Time column plus one per schedule,
            // e.g. 3 schedules give 4; the regular layout gives 9; the remaining case, weekly
            // display view, keeps 8 for Time plus seven days.
            if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Daily & printScheduleInDisplayView)
                numOfColumnsToPrint = empSchedules.Count + 1;
            else if (!printScheduleInDisplayView)
                numOfColumnsToPrint = RegularPrintColumnCount;

            // Header
            docTable.RowGroups.Add(new TableRowGroup());
            // Title row, font 8 points larger than the body, bold and centered across all columns.
            docTable.RowGroups[0].Rows.Add(new TableRow());
            docTable.RowGroups[0].Rows[0].FontSize = fontSize + 8;
            docTable.RowGroups[0].Rows[0].FontWeight = FontWeights.Bold;
            docTable.RowGroups[0].Rows[0].Cells.Add(new TableCell(new Paragraph(new Run(GetPrintTitle()))));
            docTable.RowGroups[0].Rows[0].Cells[0].ColumnSpan = numOfColumnsToPrint;
            docTable.RowGroups[0].Rows[0].Cells[0].TextAlignment = TextAlignment.Center;

            // Column Headers
            docTable.RowGroups[0].Rows.Add(new TableRow());
            // Column header row in white bold text on a near-black background, 4 points larger
            // than the body.
            docTable.RowGroups[0].Rows[1].Background = new SolidColorBrush(Color.FromArgb(255, 32, 32, 32));
            docTable.RowGroups[0].Rows[1].FontSize = fontSize + 4;
            docTable.RowGroups[0].Rows[1].FontWeight = FontWeights.Bold;
            docTable.RowGroups[0].Rows[1].Foreground = Brushes.White;

            // Time is always the first column at 1.1 star in every layout, so day or provider
            // columns start at index 1.
            docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Time"))));
            docTable.Columns.Add(new TableColumn());
            docTable.Columns[0].Width = new GridLength(1.1, GridUnitType.Star);
            // Regular layout: star widths are shares of the total of 20.2 stars, e.g. Alerts at 4
            // gets about 20% of the page width. The header order must match the cell order in
            // BuildTableRowInternal.
            if (!printScheduleInDisplayView) {
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Patient Name"))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[1].Width = new GridLength(3, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Alerts"))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[2].Width = new GridLength(4, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Type"))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[3].Width = new GridLength(2, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Status"))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[4].Width = new GridLength(2.1, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Phone #s"))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[5].Width = new GridLength(3, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Dr."))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[6].Width = new GridLength(1, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Min."))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[7].Width = new GridLength(1, GridUnitType.Star);

                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Insurance"))));
                docTable.Columns.Add(new TableColumn());
                docTable.Columns[8].Width = new GridLength(3, GridUnitType.Star);
            }
            else if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly) {
                // Weekly display view: seven day headers from Sunday to Saturday, each 1.75 star,
                // added after the Time column.
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Sun."))));
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Mon."))));
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Tues."))));
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Wed."))));
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Thurs."))));
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Fri."))));
                docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run("Sat."))));

                for (var i = 1; i <= 7; i++) {
                    docTable.Columns.Add(new TableColumn());
                    docTable.Columns[i].Width = new GridLength(1.75, GridUnitType.Star);
                }
            }
            else {
                // Daily display view: one column per schedule, labelled with its provider's name,
                // in the same order that BuildTableRowDisplayView fills the cells.
                for (var i = 0; i < empSchedules.Count; i++) {
                    docTable.RowGroups[0].Rows[1].Cells.Add(new TableCell(new Paragraph(new Run(empSchedules[i].Provider.Name))));
                    docTable.Columns.Add(new TableColumn());
                    docTable.Columns[i + 1].Width = new GridLength(2, GridUnitType.Star);
                }
            }
            for (var i = 0; i < docTable.RowGroups[0].Rows[1].Cells.Count; i++)
                docTable.RowGroups[0].Rows[1].Cells[i].TextAlignment = TextAlignment.Center;

            // Step in minutes between printed time rows; see CalcIntervalGCD.
            var interval = CalcIntervalGCD(empSchedules);

            var minTime = _companySchedule.CompanyStartTime;
            var dayOfWeekIndices = new List<int>();
            // Regular weekly layout only: one bold heading row per weekday, with casting 0 to 6 to
            // DayOfWeek giving Sunday through Saturday. Their row indexes are recorded so
            // appointment rows can later be inserted under the right day.
            if (!printScheduleInDisplayView && Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                for (var i = 0; i < 7; i++) {
                    docTable.RowGroups[0].Rows.Add(new TableRow());
                    docTable.RowGroups[0].Rows[docTable.RowGroups[0].Rows.Count - 1].Cells.Add(new TableCell(new Paragraph(new Run(((DayOfWeek) i).ToString()))));
                    // Spans the nine regular columns, since in this layout each heading is a
                    // single cell.
                    docTable.RowGroups[0].Rows[docTable.RowGroups[0].Rows.Count - 1].Cells[0].ColumnSpan = RegularPrintColumnCount;
                    docTable.RowGroups[0].Rows[docTable.RowGroups[0].Rows.Count - 1].Cells[0].FontWeight = FontWeights.Bold;
                    // The index is recorded right after the add, so these indexes run in
                    // increasing order.
                    dayOfWeekIndices.Add(docTable.RowGroups[0].Rows.Count - 1);
                }

            // Add all necessary time rows
            while (minTime.TimeOfDay <= _companySchedule.CompanyEndTime.TimeOfDay) {
                // In display view the cells go into this appended row; in the regular layout
                // BuildTableRow adds its own appointment rows to the table.
                docTable.RowGroups[0].Rows.Add(new TableRow());
                var rowBeingBuilt = docTable.RowGroups[0].Rows[docTable.RowGroups[0].Rows.Count - 1];
                BuildTableRowForPrinting(minTime, ref rowBeingBuilt, ref docTable, interval, empSchedules, printScheduleInDisplayView, ref dayOfWeekIndices);
                // Advances by the common interval so that every schedule's slot times fall on some
                // printed row.
                minTime = minTime.AddMinutes(interval);
            }

            // Removes weekday headings with nothing under them. A heading directly followed by the
            // next heading has no appointments, so it is removed and every later index drops by
            // one; e.g. indexes [2,3,9] become [2,2,8] after removing row 2. The last heading is
            // removed only when it is the final row of the table.
            for (var i = 0; i < dayOfWeekIndices.Count; i++)
                if (i < dayOfWeekIndices.Count - 1) {
                    if (dayOfWeekIndices[i] + 1 == dayOfWeekIndices[i + 1]) {
                        docTable.RowGroups[0].Rows.RemoveAt(dayOfWeekIndices[i]);
                        for (var j = i + 1; j < dayOfWeekIndices.Count; j++)
                            dayOfWeekIndices[j]--;
                    }
                }
                else if (dayOfWeekIndices[dayOfWeekIndices.Count - 1] + 1 == docTable.RowGroups[0].Rows.Count)
                    docTable.RowGroups[0].Rows.RemoveAt(dayOfWeekIndices[dayOfWeekIndices.Count - 1]);

            // Applied after every row exists, so inserted appointment rows and weekday headings
            // get the same borders.
            foreach (var rows in docTable.RowGroups)
                foreach (var cells in rows.Rows)
                foreach (var cell in cells.Cells) {
                    cell.BorderBrush = Brushes.Black;
                    cell.BorderThickness = new Thickness(.5);
                    cell.Padding = new Thickness(.5, 0, .5, 0);
                }

            doc.Blocks.Add(docTable);
            return doc;
        }

        /// <summary>
        /// Chooses between the grid-style display view row and the regular per-appointment rows;
        /// only the display view path writes into currentRow.
        /// </summary>
        private void BuildTableRowForPrinting(DateTime time, ref TableRow currentRow, ref Table table, int interval, List<EmployeeSchedule> empSchedules, bool printScheduleInDisplayView, ref List<int> dayOfWeekIndices) {
            if (printScheduleInDisplayView)
                BuildTableRowDisplayView(time, empSchedules, ref currentRow, printScheduleInDisplayView, interval);
            else
                BuildTableRow(time, empSchedules, ref table, printScheduleInDisplayView, interval, ref dayOfWeekIndices);
        }

        /// <summary>
        /// Fills one grid row: a bold time cell, then exactly one cell per schedule in column
        /// order, so each cell lines up under its provider or day header.
        /// </summary>
        private void BuildTableRowDisplayView(DateTime time, List<EmployeeSchedule> empSchedules, ref TableRow currentRow, bool printScheduleInDisplayView, int interval) {
            currentRow.Cells.Add(new TableCell(new Paragraph(new Run(NORMETOAdmin.displayTime(time)))));
            currentRow.Cells[0].FontWeight = FontWeights.Bold;

            for (var i = 0; i < empSchedules.Count; i++) {
                var retVal = "";
                // Is the employee schedule for this time? if not, mark it as "Off"
                if (time.TimeOfDay < empSchedules[i].StartTime.TimeOfDay || time.TimeOfDay > empSchedules[i].EndTime.TimeOfDay) {
                    retVal = "Off";
                    currentRow.Cells.Add(new TableCell(new Paragraph(new Run(retVal))));
                    continue;
                }

                var currEmpSched = empSchedules[i];
                // Only appointments that start inside this slot are listed here; an appointment
                // running across several slots appears only in the slot where it starts.
                var filteredAppts = FilterAppointmentsForSchedule(currEmpSched.ScheduledAppointments, time, interval);

                // Is the employee schedule for this time? if so, place an appointment if there is one or a template string (Lunch, Homework, pt Admin." etc)" if there's no appointment. (templates mostly . . . )
                if (filteredAppts.Count() > 0)
                    retVal = ConvertAppointmentsToString(filteredAppts, printScheduleInDisplayView);
                else if (!printScheduleInDisplayView) {
                    // Is there an appointment (larger than a temlate, and covers a range) that covers this time slot? then don't write anything here for the givne emp sched.
                    var doesApptCoverTimeSlot = currEmpSched.ScheduledAppointments.Any(a => a.Schedule.getStartTime().HasValue && (a.Schedule.getStartTime().Value.TimeOfDay < time.TimeOfDay && a.Schedule.getStartTime().Value.AddMinutes(a.Duration).TimeOfDay >= time.TimeOfDay));
                    if (!doesApptCoverTimeSlot) {
                        var prevailingScheduledBlock = -1;
                        for (var j = 0; prevailingScheduledBlock == -1 && j < empSchedules[i].ScheduledBlocks.Count; j++) {
                            var temp = empSchedules[i].ScheduledBlocks[j];
                            if (time.TimeOfDay >= temp.StartTime.TimeOfDay && time.TimeOfDay <= temp.GetEndTime().TimeOfDay)
                                prevailingScheduledBlock = j;
                        }
                        if (prevailingScheduledBlock >= 0)
                            retVal = empSchedules[i].ScheduledBlocks[prevailingScheduledBlock].DisplayInfo;
                    }
                }

                // A cell is added even when retVal is empty, keeping later columns from shifting
                // left.
                currentRow.Cells.Add(new TableCell(new Paragraph(new Run(retVal))));
            }
        }

        /// <summary>
        /// Regular layout. With no weekday headings, every appointment from every schedule that
        /// starts in this slot becomes its own appended row. With headings, the i-th schedule's
        /// appointments go under the i-th weekday heading.
        /// </summary>
        private void BuildTableRow(DateTime time, List<EmployeeSchedule> empSchedules, ref Table table, bool printScheduleInDisplayView, int interval, ref List<int> dayOfWeekIndices) {
            if (dayOfWeekIndices.Count == 0) {
                var apptsForRow = new List<Appointment>();
                apptsForRow.AddRange(empSchedules.SelectMany(sched => FilterAppointmentsForSchedule(sched.ScheduledAppointments, time, interval)));
                foreach (var appt in apptsForRow)
                    table.RowGroups[0].Rows.Add(BuildTableRowInternal(time, appt));
            }
            else {
                var daysOfAppointmentsForThisTime = new List<List<Appointment>>();
                // One list per schedule, in the same order as the weekday headings.
                empSchedules.ForEach(sched => daysOfAppointmentsForThisTime.Add(new List<Appointment>(FilterAppointmentsForSchedule(sched.ScheduledAppointments, time, interval))));

                // Rows for schedule i are inserted at the position of heading i+1, that is just
                // above the next day's heading, so they follow rows from earlier slots of the same
                // day. Every later heading index then moves down by the number inserted, e.g. 2
                // inserted before a heading at 5 moves it to 7.
                for (var i = 0; i < dayOfWeekIndices.Count - 1; i++) {
                    var apptsInserted = 0;
                    foreach (var appt in daysOfAppointmentsForThisTime[i]) {
                        table.RowGroups[0].Rows.Insert(dayOfWeekIndices[i + 1], BuildTableRowInternal(time, appt));
                        apptsInserted++;
                    }
                    for (var j = i + 1; j < dayOfWeekIndices.Count; j++)
                        dayOfWeekIndices[j] += apptsInserted;
                }
                // The last schedule has no following heading, so its rows are appended at the end
                // of the table.
                foreach (var appt in daysOfAppointmentsForThisTime[daysOfAppointmentsForThisTime.Count - 1])
                    table.RowGroups[0].Rows.Add(BuildTableRowInternal(time, appt));
            }
        }

        /// <summary>
        /// Builds one nine-cell row in the regular column order: time, name and details, alerts,
        /// type, status, phones, provider initials, duration and insurance.
        /// </summary>
        private TableRow BuildTableRowInternal(DateTime time, Appointment appt) {
            var tr = new TableRow();

            // The time shown is read from the appointment's own schedule, not the slot passed in
            // as time.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(NORMETOAdmin.displayTime(appt.Schedule.time)))));
            tr.Cells[0].FontWeight = FontWeights.Bold;

            var nameWithBalanceString = "";
            // With a patient name, the balance, date of birth, age and ID lines are added only
            // when the appointment has a non-zero AccountId; without a name, the notes are shown
            // instead.
            if (!string.IsNullOrEmpty(appt.PatientName)) {
                nameWithBalanceString = appt.PatientName;
                if (appt.AccountId != 0) {
                    nameWithBalanceString += Environment.NewLine + "Balance: " + NORMETOAdmin.displayMoney(appt.Patient.balance, false);
                    nameWithBalanceString += Environment.NewLine + "DOB: " + NORMETOAdmin.displayDate(appt.Patient.birthday);
                    // Cuts the age's text at the first '.', keeping only the whole part, e.g.
                    // "42.7" prints as "42".
                    nameWithBalanceString += Environment.NewLine + "Age: " + appt.Patient.getAge().ToString().Split('.')[0];
                    nameWithBalanceString += Environment.NewLine + "ID: " + appt.Patient.acctid.ToString(CultureInfo.InvariantCulture);
                }
            }
            else {
                nameWithBalanceString = appt.Notes;
            }

            var alertString = appt.Alerts;
            // A missing type or status prints as an empty cell instead of throwing.
            var type = appt.Type != null ? appt.Type.DisplayName : "";
            var status = appt.Status2 != null ? appt.Status2.DisplayName : "";

            var patient = appt.Patient;
            var phoneString = new List<string>();

            try {
                if (patient != null) {
                    // Each number is tagged C, H, W or O; the one matching the patient's preferred
                    // type is marked with an asterisk and moved to the front of the list.
                    AddPhoneNumber(ref phoneString, patient.getCellPhone(), "C", patient.getPrefType(false).Equals("Cell Phone"));
                    AddPhoneNumber(ref phoneString, patient.patient_home_phone, "H", patient.getPrefType(false).Equals("Home Phone"));
                    AddPhoneNumber(ref phoneString, patient.patient_work_phone, "W", patient.getPrefType(false).Equals("Work Phone"));
                    AddPhoneNumber(ref phoneString, patient.getOtherPhone(), "O", patient.getPrefType(false).Equals("Other Phone"));
                }
            }
            catch (Exception) {
                // ignored - above might crash because patient is kind of bogus here.
            }

            var providerInitials = appt.Employee.initials;
            var duration = appt.Duration.ToString();

            // One entry per insurance slot with null gaps, so the index i also selects the
            // matching per-slot patient values below.
            var insurances = NORMETOAdmin.Admin.getPatientInsIncludingNull(patient);
            var insString = new List<string>();
            if (patient != null)
                for (var i = 0; i < insurances.Length; i++)
                    if (insurances[i] != null) {
                        var temp = "";

                        insString.Add(insurances[i].Name);

                        // ID Number:
                        temp = patient.getPatientInsValue(Patient.ifields.patient_id, i);
                        if (!string.IsNullOrEmpty(temp))
                            insString.Add("ID:" + temp);

                        // Policy Group Number:
                        temp = patient.getPatientInsValue(Patient.ifields.policy_group, i);
                        if (!string.IsNullOrEmpty(temp))
                            insString.Add("PG:" + temp);

                        // Zip
                        temp = patient.getIsPrimary(i) ? patient.getValue(Patient.pfields.billing_zipcode) ?? patient.Patient_Zip : patient.getInsuredZip(i) ?? patient.patient_zip;
                        if (!string.IsNullOrEmpty(temp))
                            insString.Add("Zip:" + temp);
                    }
            // Cells must be added in the same order as the regular column headers; the alerts cell
            // is bold.
            tr.Cells.Add(new TableCell(new Paragraph(new Run(nameWithBalanceString))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(alertString))));
            tr.Cells[tr.Cells.Count - 1].FontWeight = FontWeights.Bold;
            tr.Cells.Add(new TableCell(new Paragraph(new Run(type))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(status))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(string.Join(Environment.NewLine, phoneString)))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(providerInitials))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(duration))));
            tr.Cells.Add(new TableCell(new Paragraph(new Run(string.Join(Environment.NewLine, insString)))));

            return tr;
        }

        /// <summary>
        /// Adds a phone string to the list unless it is empty, is the blank input mask "(   )
        /// -", or already appears inside an earlier entry. A preferred number goes to index 0 as
        /// "*" + number + " " + abbrev, others to the end as number + " " + abbrev.
        /// </summary>
        private void AddPhoneNumber(ref List<string> phones, string phone, string abbrev, bool isPrimary) {
            if (!string.IsNullOrEmpty(phone) && !phone.StartsWith("(   )    -")) {
                for (var i = 0; i < phones.Count; i++)
                    if (phones[i].IndexOf(phone) != -1)
                        return;
                if (isPrimary)
                    phones.Insert(0, "*" + phone + " " + abbrev);
                else
                    phones.Add(phone + " " + abbrev);
            }
        }

        /// <summary>
        /// Joins all appointments for one cell with line breaks, using the custom appointment text
        /// from settings in display view when it is set and the appointment has a patient, and
        /// otherwise name or notes followed by alerts in parentheses, e.g. "Name (alert)".
        /// </summary>
        private string ConvertAppointmentsToString(Appointment[] appointments, bool printScheduleInDisplayView) {
            var apptStrings = new StringBuilder();
            List<AuditLog_RecordAction.AddWrapper> auditRecords = null;
            for (var i = 0; i < appointments.Length; i++) {
                if (i != 0)
                    apptStrings.Append(Environment.NewLine);

                var currAppt = appointments[i];

                if (printScheduleInDisplayView && Scheduler.Settings != null && !string.IsNullOrEmpty(Scheduler.Settings.CustomAppointmentText) && currAppt.Patient != null) {
                    // The custom text is built from the settings' template together with the
                    // appointment's schedule, patient, flag and provider data.
                    var queryResult = LinkedFields.getCustomString(Scheduler.Settings.CustomAppointmentText, currAppt.Schedule, Scheduler.Settings.AllAppointmentTypes.ToArray(), currAppt.Patient, NORMETOAdmin.Admin, Scheduler.Settings.Providers.ToArray(), Scheduler.Settings.Flags[currAppt.Flag], Scheduler.Settings.Flags[currAppt.Flag], false, Scheduler.Settings.CustomApptDisplayDataCont, out auditRecords, Scheduler.Settings.Marketing);
                    apptStrings.Append(queryResult);
                }
                else {
                    var nameString = "";
                    var alertString = "";
                    // Falls back to the notes when there is no patient name, as in
                    // BuildTableRowInternal.
                    if (!string.IsNullOrEmpty(appointments[i].PatientName))
                        nameString = appointments[i].PatientName;
                    else
                        nameString = appointments[i].Notes;

                    if (!string.IsNullOrEmpty(appointments[i].Alerts))
                        alertString = " (" + appointments[i].Alerts + ")";

                    apptStrings.Append(nameString).Append(alertString);
                }
            }
            return apptStrings.ToString();
        }

        /// <summary>
        ///     Returns the visible appointments that start within the time slot beginning at the time specified.
        /// </summary>
        /// <param name="appts"></param>
        /// <param name="time"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        private Appointment[] FilterAppointmentsForSchedule(IList<Appointment> appts, DateTime time, int interval) {
            if (appts == null || appts.Count == 0)
                return new Appointment[0];

            var listOfAppts = new List<Appointment>();
            for (var i = 0; i < appts.Count; i++)
                if (time.TimeOfDay <= appts[i].Schedule.getStartTime().Value.TimeOfDay)
                    if (time.TimeOfDay.Add(new TimeSpan(0, interval, 0)) > appts[i].Schedule.getStartTime().Value.TimeOfDay &&
                        // If this appointment is wihtin this timeslot, print it
                        appts[i].IsVisible
                    ) // if this appointment is marked "not visible", don't print it.
                        listOfAppts.Add(appts[i]);

            return listOfAppts.ToArray();
        }

        /// <summary>
        ///     Gets the greatest common denominator between the all time intervals in the given list.
        ///     This will be the increment by which we walk from the minimimimum clinic time to the maximum clinic time.
        /// </summary>
        /// <param name="scheds"></param>
        /// <returns></returns>
        private int CalcIntervalGCD(List<EmployeeSchedule> scheds) {
            var result = 30;
            if (scheds == null || scheds.Count == 0)
                return result;

            // Find the minimum interval
            var minInterval = 60;
            for (var i = 0; i < scheds.Count; i++)
                if (scheds[i].Interval < minInterval)
                    minInterval = scheds[i].Interval;
            // The +5 is undone by the first subtraction in the loop, so the minimum interval
            // itself is tried first.
            result = minInterval + 5;

            // Then loop through all the timers in each schedule in the list. If each schedule, at EVERY time the schedule occurs is evenly divisible by the current result variable, it becomes the new result, until we can't get any lower.
            var foundIncrem = false;
            while (!foundIncrem) {
                if (result == 5) // only valid values are 5, 10, 15, 20, 30.
                    break;
                result -= 5;
                foundIncrem = true;
                // Loop through all schedules
                for (var i = 0; foundIncrem && i < scheds.Count; i++)
                    for (var time = scheds[i].StartTime; foundIncrem && time <= scheds[i].EndTime; time = time.AddMinutes(scheds[i].Interval))
                        if (_companySchedule.CompanyStartTime.Subtract(time).Minutes % result != 0)
                            foundIncrem = false;
            }

            return result;
        }

        /// <summary>
        /// Daily view gives "Daily Schedule", an optional location and the long date; weekly view
        /// names the selected employee and the Sunday-to-Saturday week holding the selected date;
        /// any other view gives an empty title.
        /// </summary>
        private string GetPrintTitle() {
            var retVal = string.Empty;
            var location = "";
            // The location is added only for multi-location setups with a non-zero selected
            // location.
            if (NORMETOAdmin.Admin.multiLocation && Scheduler.MainViewModel.SelectedLocation != 0) location = " at " + NORMETOAdmin.Admin.getLocationName(Scheduler.MainViewModel.SelectedLocation);
            if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Daily)
                retVal = "Daily Schedule" + location + " for " + Scheduler.MainViewModel.SelectedDate.ToLongDateString();
            else if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
                retVal = "Weekly Schedule" + location + " for " + Scheduler.MainViewModel.SelectedEmployee.ToString(false, false, true) + Environment.NewLine + "on the week of " + NORMETOAdmin.displayDate(Scheduler.MainViewModel.SelectedDate.AddDays(-1 * (int) Scheduler.MainViewModel.SelectedDate.DayOfWeek)) + " - " + NORMETOAdmin.displayDate(Scheduler.MainViewModel.SelectedDate.AddDays(6 - (int) Scheduler.MainViewModel.SelectedDate.DayOfWeek));

            return retVal;
        }
    }
}
