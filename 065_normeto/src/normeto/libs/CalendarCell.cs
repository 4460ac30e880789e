/*
 * Provides a DataGridView text-box cell whose editor is a CalendarEditingControl date picker. The
 * constructor turns the format, up-down and nullable settings into the cell style's format string.
 * When editing starts, InitializeEditingControl copies that format and those flags onto the
 * picker. It then loads the cell value into the picker, trying several date patterns in turn.
 * Clone builds each copy from the same three settings, so cells made from a column template keep
 * them.
 */
using System;
using System.Windows.Forms;

namespace normeto.libs
{
    public class CalendarCell : DataGridViewTextBoxCell
    {
        #region Public Fields
        public string dateFormat;
        public bool showUpDown;
        /// <summary>
        /// When true, the picker shows a check box, so the user can leave the date unset.
        /// </summary>
        public bool nullable;
        #endregion Public Fields

        #region Constructors
        public CalendarCell() : this(null, false, false)
        {
        }

        public CalendarCell(string dateFormat, bool showUpDown, bool nullable)
        {
            this.dateFormat = dateFormat;
            this.showUpDown = showUpDown;
            this.nullable = nullable;
            // Null or empty gives a month/day/year format, and the single letter "t" maps to
            // hour:minute with AM/PM. Any other string becomes the format unchanged.
            if (string.IsNullOrEmpty(this.dateFormat))
            {
                this.Style.Format = "MM/dd/yyyy";
            }
            else if (this.dateFormat.Equals("t"))
            {
                this.Style.Format = "hh:mm tt";
            }
            else
                this.Style.Format = this.dateFormat;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Only the three settings carry over, and the constructor derives Style.Format again from
        /// dateFormat; no other state of this cell is copied.
        /// </summary>
        public override object Clone()
        {
            return new CalendarCell(dateFormat, showUpDown, nullable);
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // A negative RowIndex means the cell is not tied to a single row, so there is no value
            // to load.
            if (RowIndex < 0) return;
            CalendarEditingControl ctl = DataGridView.EditingControl as CalendarEditingControl;
            // Mono's text-box cell puts its own text box in as the editing control; the date is
            // then typed there and parsed as the cell's value.
            if (ctl == null) return;
            // The picker shows the same format as the cell, and the first parse attempt below also
            // uses this format.
            ctl.CustomFormat = Style.Format;
            ctl.Format = DateTimePickerFormat.Custom;
            ctl.ShowUpDown = showUpDown;
            ctl.ShowCheckBox = nullable;

            // Any exception while loading is swallowed, and the picker keeps what it held. This
            // includes dt.Value throwing when no pattern matched.
            try
            {
                // For null, database-null or empty-string values, the picker shows the current
                // time. Its check box ends cleared for a nullable cell, which marks the date as
                // unset, and checked otherwise.
                if (Value == null || DBNull.Value.Equals(Value) || Value.Equals(""))
                {                    
                    ctl.Checked = true;
                    ctl.Value = DateTime.Now;
                    ctl.Checked = !nullable;
                }
                else
                {                    
                    ctl.Checked = true;
                    DateTime? dt = null;
                    // dt always starts null, so the cell's own format is tried first. Each later
                    // pattern runs only while no earlier one produced a value, so the first match
                    // wins.
                    if (!dt.HasValue) dt = DateTimeHelpers.Parse(Value.ToString(), ctl.CustomFormat);
                    if (!dt.HasValue) dt = DateTimeHelpers.Parse(Value.ToString(), "M/d/yyyy h:mm:ss tt");
                    if (!dt.HasValue) dt = DateTimeHelpers.Parse(Value.ToString(), "M/d/yyyy hh:mm:ss tt");
                    if (!dt.HasValue) dt = DateTimeHelpers.Parse(Value.ToString(), "M/d/yyyy hh:mm tt");
                    if (!dt.HasValue) dt = DateTimeHelpers.Parse(Value.ToString(), "MM/dd/yyyy");
                    if (!dt.HasValue) dt = DateTimeHelpers.Parse(Value.ToString(), "M/d/yyyy"); 
                    ctl.Value = dt.Value;
                }
            }
            catch (Exception) { }
        }        

        public override Type EditType
        {
            get
            {
                // Return the type of the editing contol that CalendarCell uses.
                return typeof(CalendarEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                // Return the type of the value that CalendarCell contains.
                return typeof(DateTime);
            }
        }

        /// <summary>
        /// An empty string rather than a DateTime, so a new row takes the empty-value branch of
        /// InitializeEditingControl and the picker shows the current time.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                // A new row starts with an empty value.
                return "";
            }
        }
        #endregion Public Methods
    }    
}
