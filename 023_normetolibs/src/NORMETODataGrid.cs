/*
 * Moves the vertical scroll position to theRow by sending a LargeIncrement scroll event, but only
 * when a data source is bound; any exception is ignored.
 */
using System;
using System.Web;
using System.Windows.Forms;

namespace normeto.libs
{
    public class NORMETODataGrid : DataGrid
    {
        public void ScrollToRow(int theRow)
        {
            try
            {
                if (this.DataSource != null)
                    this.GridVScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, theRow));
            }
            catch (Exception){}
        }
    }
}
