/*
 * Defines a DataGridView column whose template cell is a CalendarCell, built with the given
 * format, up-down and nullable settings. Cells cloned from that template keep those settings. The
 * CellTemplate setter throws for other cell types.
 */
using System.Windows.Forms;

namespace normeto.libs
{
    public class CalendarColumn : DataGridViewColumn
    {
        public CalendarColumn() : this(null, false, false) { }

        public CalendarColumn(string dateFormat, bool showUpDown, bool nullable) : base(new CalendarCell(dateFormat, showUpDown, nullable)) { }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a CalendarCell.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(CalendarCell)))
                {
                    throw new System.InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
