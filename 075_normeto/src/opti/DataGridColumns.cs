#region Imports

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace normeto.opti
{
    /// <summary>
    /// Text column whose editor is replaced by a NoKeyUpCombo laid over the hidden text box. The
    /// value is written back only after the user commits a selection.
    /// </summary>
    public class DataGridComboBoxColumn : DataGridTextBoxColumn
    {
        private int _rowNum;
        /// <summary>
        /// Called with the row number and the combo text on every index change.
        /// </summary>
        private ComboValueChanged _valueChanging;
        public NoKeyUpCombo ColumnComboBox = null;
        private CurrencyManager _source = null;
        private bool _isEditing = false;

        #region Constructor

        public DataGridComboBoxColumn(ComboValueChanged valueChanging)
        {
            _valueChanging = valueChanging;

            this.ColumnComboBox = new NoKeyUpCombo();
            this.ColumnComboBox.DropDownStyle = ComboBoxStyle.Simple;
            this.ColumnComboBox.Leave += new EventHandler(LeaveComboBox);
            this.ColumnComboBox.SelectedIndexChanged += new EventHandler(ComboIndexChanged);
            this.ColumnComboBox.SelectionChangeCommitted += new EventHandler(ComboStartEditing);
        }

        #endregion

        #region Column Stuff

        /// <summary>
        /// SelectionChangeCommitted is raised only for user picks, not for setting Text in code.
        /// Only those picks mark the cell as edited and tell the grid editing began.
        /// </summary>
        private void ComboStartEditing(object sender, EventArgs e)
        {
            _isEditing = true;
            this.ColumnStartedEditing((Control)sender);
        }
        
        private void ComboIndexChanged(object sender, EventArgs e)
        {
            if (_valueChanging != null)
                _valueChanging(_rowNum, this.ColumnComboBox.Text);
        }

        /// <summary>
        /// Without a committed pick the combo is only hidden, and the cell keeps its stored value.
        /// </summary>
        private void LeaveComboBox(object sender, EventArgs e)
        {
            if (_isEditing)
            {
                this.SetColumnValueAtRow(_source, _rowNum, ColumnComboBox.Text);
                _isEditing = false;
                this.Invalidate();
            }

            ColumnComboBox.Hide();
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            // base.Edit runs first so that TextBox already has the cell's parent, bounds and text
            // before they are copied.
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

            _rowNum = rowNum;
            _source = source;

            this.ColumnComboBox.Parent = this.TextBox.Parent;
            this.ColumnComboBox.Location = this.TextBox.Location;
            // Only the width follows the cell; the combo keeps its own height.
            this.ColumnComboBox.Size = new Size(this.TextBox.Size.Width, this.ColumnComboBox.Size.Height);
            // A new delegate to the same method compares equal, so this removes the handler added
            // in the constructor. Copying the text then does not call the callback.
            this.ColumnComboBox.SelectedIndexChanged -= new EventHandler(ComboIndexChanged);
            this.ColumnComboBox.Text = this.TextBox.Text;
            this.ColumnComboBox.SelectedIndexChanged += new EventHandler(ComboIndexChanged);

            // The text box is hidden and the combo focused, so keystrokes go to the combo instead
            // of the grid's text box.
            this.TextBox.Visible = false;
            this.ColumnComboBox.Visible = true;
            this.ColumnComboBox.BringToFront();
            this.ColumnComboBox.Focus();
        }

        /// <summary>
        /// Always returns true, so the grid accepts the edit even when nothing was picked. A value
        /// is written only after a committed pick.
        /// </summary>
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            if (_isEditing)
            {
                _isEditing = false;
                this.SetColumnValueAtRow(dataSource, rowNum, ColumnComboBox.Text);
            }

            return true;
        }

        #endregion
    }
    // #######
    public class NoKeyUpCombo : System.Windows.Forms.ComboBox
    {
        private const int WM_KEYUP = 0x0101;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg.Equals(WM_KEYUP))
                return;

            base.WndProc(ref m);
        }
        public NoKeyUpCombo() : base() { }
    }
    // #######
    public class RichTextPrint : System.Windows.Forms.RichTextBox
    {
        // Convert the unit used by the .NET framework (1/100 inch) 
        // and the unit used by Win32 API calls (twips 1/1440 inch) 
        private const double anInch = 14.4;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct CHARRANGE
        {
            public int cpMin;         //First character of range (0 for start of doc) 
            public int cpMax;           //Last character of range (-1 for end of doc) 
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct FORMATRANGE
        {
            public IntPtr hdc;             //Actual DC to draw on 
            public IntPtr hdcTarget;       //Target DC for determining text formatting 
            public RECT rc;              //Region of the DC to draw to (in twips) 
            public RECT rcPage;           //Region of entire DC (page size) (in twips) 
            public CHARRANGE chrg;              //Range of text to draw (see earlier declaration) 
        }

        /// <summary>
        /// lp carries a pointer to an unmanaged copy of FORMATRANGE, so the struct cannot be passed
        /// directly.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(
            IntPtr hWnd,
            int msg,
            IntPtr wp,
            IntPtr lp);

        // Definitions of Win32 constants for messages

        private const int WM_USER = 0x400;
        private const int EM_FORMATRANGE = WM_USER + 57;

        /// <summary> 
        /// Render the contents of the RichTextBox for printing 
        ///	</summary> 
        ///	<param name="charFrom">Index of first character to be printed</param> 
        ///	<param name="charTo">Index of last character to be printed</param> 
        ///	<param name="e">PrintPageEventArgs object from the PrintPage event</param> 
        ///	<returns>(Index of last character that fitted on the 
        ///			  page) + 1</returns> 
        public int Print(int charFrom,
            int charTo,
            System.Drawing.Printing.PrintPageEventArgs e,
            float scalex,
            float scaley,
            float marginleft,
            float margintop)
        {
            // Calculate the area to render and print 
            RECT rectToPrint;
            // Inputs are in hundredths of an inch, and multiplying by 14.4 gives twips. Example:
            // margintop 100 with Location.Y 0 gives Top 1440, one inch. The control's on-form
            // position is scaled by scalex and scaley before the margin is added.
            rectToPrint.Top = (int)((margintop + (this.Location.Y) * scaley) * anInch);
            rectToPrint.Bottom = (int)(e.MarginBounds.Bottom * anInch);
            rectToPrint.Left = (int)((marginleft + (this.Location.X) * scalex) * anInch);
            // Both right edges are pulled in by 40 hundredths of an inch (576 twips).
            rectToPrint.Right = (int)((e.MarginBounds.Right - 40) * anInch);

            // Calculate the size of the page 
            RECT rectPage;
            rectPage.Top = (int)(e.PageBounds.Top * anInch);
            rectPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rectPage.Left = (int)(e.PageBounds.Left * anInch);
            rectPage.Right = (int)((e.PageBounds.Right - 40) * anInch);



            // The HDC is held until ReleaseHdc. The Graphics object must not be drawn on in
            // between.
            IntPtr hdc = e.Graphics.GetHdc();

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;				//Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;                    //Use the same DC for measuring and rendering 
            fmtRange.hdcTarget = hdc;              //Point at printer hDC 
            fmtRange.rc = rectToPrint;             //Indicate the area on page to print 
            fmtRange.rcPage = rectPage;            //Indicate size of page 

            IntPtr res = IntPtr.Zero;

            IntPtr wparam = IntPtr.Zero;
            // A nonzero wParam makes EM_FORMATRANGE render the text; zero would only measure it.
            wparam = new IntPtr(1);

            // Get the pointer to the FORMATRANGE structure in memory 
            IntPtr lparam = IntPtr.Zero;
            // The struct is copied into CoTaskMem because the message needs a pointer. The block
            // is freed right after SendMessage returns.
            lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lparam, false);

            // Send the rendered data for printing 
            res = SendMessage(this.Handle, EM_FORMATRANGE, wparam, lparam);

            // Free the block of memory allocated 
            Marshal.FreeCoTaskMem(lparam);

            // Release the device context handle obtained by a previous call 
            e.Graphics.ReleaseHdc(hdc);

            // Return last + 1 character printer 
            return res.ToInt32();
        }

        /// <summary>
        /// Prints the whole text onto a fixed page of 800 by 1000 hundredths of an inch. The right
        /// edge is Width + marginleft, but anything over 600 becomes 800. Width 550 with marginleft
        /// 100 gives 650, which becomes 800. Width 400 with marginleft 50 stays 450.
        /// </summary>
        public int Print(System.Drawing.Graphics g,
            float marginleft,
            float margintop)
        {
            int charFrom = 0;
            int charTo = this.Text.Length;
            int marginbottom = 1000;
            int marginright = (int)(this.Width + marginleft);
            if (marginright > 600)
                marginright = 800;

            // Calculate the area to render and print 
            RECT rectToPrint;
            rectToPrint.Top = (int)(margintop * anInch);
            rectToPrint.Bottom = (int)(marginbottom * anInch);
            rectToPrint.Left = (int)(marginleft * anInch);
            rectToPrint.Right = (int)(marginright * anInch);

            Rectangle bounds = new System.Drawing.Rectangle(0, 0, 800, 1000);

            // Calculate the size of the page 
            RECT rectPage;
            rectPage.Top = (int)(bounds.Top * anInch);
            rectPage.Bottom = (int)(bounds.Bottom * anInch);
            rectPage.Left = (int)(bounds.Left * anInch);
            // The page and the print area share the same right edge here, with no 40-unit inset.
            rectPage.Right = (int)(marginright * anInch);



            IntPtr hdc = g.GetHdc();

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;				//Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;                    //Use the same DC for measuring and rendering 
            fmtRange.hdcTarget = hdc;              //Point at printer hDC 
            fmtRange.rc = rectToPrint;             //Indicate the area on page to print 
            fmtRange.rcPage = rectPage;            //Indicate size of page 

            IntPtr res = IntPtr.Zero;

            IntPtr wparam = IntPtr.Zero;
            wparam = new IntPtr(1);

            // Get the pointer to the FORMATRANGE structure in memory 
            IntPtr lparam = IntPtr.Zero;
            lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lparam, false);

            // Send the rendered data for printing 
            res = SendMessage(this.Handle, EM_FORMATRANGE, wparam, lparam);

            // Free the block of memory allocated 
            Marshal.FreeCoTaskMem(lparam);

            // Release the device context handle obtained by a previous call 
            g.ReleaseHdc(hdc);

            // Return last + 1 character printer 
            return res.ToInt32();
        }

        /// <summary>
        /// The caller supplies the page bounds and the bottom and right limits, in hundredths of an
        /// inch. The return value is one past the last character that fitted, so a following page
        /// can start there.
        /// </summary>
        public int Print(System.Drawing.Graphics g,
            int charFrom,
            int charTo,
            int marginbottom,
            int marginright,
            Rectangle bounds,
            float scalex,
            float scaley,
            float marginleft,
            float margintop)
        {
            // Calculate the area to render and print 
            RECT rectToPrint;
            rectToPrint.Top = (int)((margintop + (this.Location.Y) * scaley) * anInch);
            rectToPrint.Bottom = (int)(marginbottom * anInch);
            rectToPrint.Left = (int)((marginleft + (this.Location.X) * scalex) * anInch);
            rectToPrint.Right = (int)((marginright - 40) * anInch);

            // Calculate the size of the page 
            RECT rectPage;
            rectPage.Top = (int)(bounds.Top * anInch);
            rectPage.Bottom = (int)(bounds.Bottom * anInch);
            rectPage.Left = (int)(bounds.Left * anInch);
            rectPage.Right = (int)((bounds.Right - 40) * anInch);



            IntPtr hdc = g.GetHdc();

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;				//Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;                    //Use the same DC for measuring and rendering 
            fmtRange.hdcTarget = hdc;              //Point at printer hDC 
            fmtRange.rc = rectToPrint;             //Indicate the area on page to print 
            fmtRange.rcPage = rectPage;            //Indicate size of page 

            IntPtr res = IntPtr.Zero;

            IntPtr wparam = IntPtr.Zero;
            wparam = new IntPtr(1);

            // Get the pointer to the FORMATRANGE structure in memory 
            IntPtr lparam = IntPtr.Zero;
            lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lparam, false);

            // Send the rendered data for printing 
            res = SendMessage(this.Handle, EM_FORMATRANGE, wparam, lparam);

            // Free the block of memory allocated 
            Marshal.FreeCoTaskMem(lparam);

            // Release the device context handle obtained by a previous call 
            g.ReleaseHdc(hdc);

            // Return last + 1 character printer 
            return res.ToInt32();
        }

    }
}
