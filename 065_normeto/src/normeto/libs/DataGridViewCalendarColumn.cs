/*
 * Provides a grid column whose cells hold DateTime values, shown with the short date pattern and
 * edited through CalendarEditingControl. The column always starts from a DataGridViewCalendarCell
 * template, and the cell hands the editing control its value, or the current time when it has
 * none.
 */
using System;

namespace normeto.libs
{
    public class DataGridViewCalendarColumn : System.Windows.Forms.DataGridViewColumn
    {
        public DataGridViewCalendarColumn() : base(new DataGridViewCalendarCell()) { }
        public override System.Windows.Forms.DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // A null template is accepted. Otherwise the template's type must be one that
                // DataGridViewCalendarCell can be assigned to, or InvalidCastException is thrown.
                if (value != null && 
                    !value.GetType().IsAssignableFrom(typeof(DataGridViewCalendarCell))) 
                {
                    throw new System.InvalidCastException("Must be a CalendarCell"); 
                } 
                base.CellTemplate = value; 
            }
        }
    }

    public class DataGridViewCalendarCell : System.Windows.Forms.DataGridViewTextBoxCell
    {
        /// <summary>
        /// "d" is the standard short date format string, so the displayed text follows the current
        /// culture and has no time part.
        /// </summary>
        public DataGridViewCalendarCell() { this.Style.Format = "d"; }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            CalendarEditingControl ctl = this.DataGridView.EditingControl as CalendarEditingControl;
            // A cell with no value, such as one in a fresh row, opens the editor at
            // DefaultNewRowValue, which is the current local time.
            if (this.Value == null)
            {
                ctl.Value = (DateTime)this.DefaultNewRowValue;
            }
            else
            {
                ctl.Value = (DateTime)this.Value;
            }
        }
        public override System.Type EditType
        {
            get
            {
                return typeof(CalendarEditingControl);
            }
        }
        public override System.Type ValueType
        {
            get
            {
                return typeof(System.DateTime);
            }
        }
        public override object DefaultNewRowValue
        {
            get
            {
                return System.DateTime.Now;
            }
        }
    }
}
