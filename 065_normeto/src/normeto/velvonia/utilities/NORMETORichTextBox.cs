/*
 * Extends RichTextBox with printing of character ranges onto a Graphics surface and, outside Mono,
 * builds its window from the msftedit.dll rich edit class. Each Print overload converts its layout
 * box and page size to twips. It copies a FORMATRANGE structure into unmanaged memory, sends
 * EM_FORMATRANGE to the control's own window and returns the result: the index after the last
 * character that fit. CreateParams loads the library once per process through a static handle. It
 * then names the RichEdit50W class and adjusts the scroll and border styles.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.Runtime.InteropServices;

namespace normeto.opti.utilities
{
    public class NORMETORichTextBox : RichTextBox
    {
        #region Constants

        /// <summary>
        /// Converts hundredths of an inch, the unit of print bounds, to twips: 1440 twips per inch
        /// divided by 100 gives 14.4. A margin of 100 becomes 1440 twips.
        /// </summary>
        private const double anInch = 14.4;

        private const int WM_USER = 0x0400;
        /// <summary>
        /// With a nonzero wParam, the rich edit control renders the given character range onto the
        /// given device context; with zero it only measures.
        /// </summary>
        private const int EM_FORMATRANGE = WM_USER + 57;

        #endregion Constants


        #region Public Methods


        /// <summary>
        /// Prints characters charFrom to charTo on a print page. The box's top-left is the margin
        /// plus the control's form location scaled by scalex and scaley; the bottom is the page's
        /// bottom margin, and the right edge stops 40 units inside the right margin. For example,
        /// margintop 50, Location.Y 20 and scaley 1 give a top of 70 * 14.4 = 1008 twips. The
        /// result can serve as the next charFrom for a further page.
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e, float scalex, float scaley, float marginleft, float margintop)
        {
            // Calculate the area to render and print
            RECT rectToPrint;
            rectToPrint.Top = (int)((margintop + Location.Y * scaley) * anInch);
            rectToPrint.Bottom = (int)(e.MarginBounds.Bottom * anInch);
            rectToPrint.Left = (int)((marginleft + Location.X * scalex) * anInch);
            rectToPrint.Right = (int)((e.MarginBounds.Right - 40) * anInch);

            // Calculate the size of the page
            RECT rectPage;
            rectPage.Top = (int)(e.PageBounds.Top * anInch);
            rectPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rectPage.Left = (int)(e.PageBounds.Left * anInch);
            rectPage.Right = (int)((e.PageBounds.Right - 40) * anInch);

            // One handle serves as both render and measure target, and it is released before the
            // Graphics is used again.
            IntPtr hdc = e.Graphics.GetHdc();

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rectToPrint;
            fmtRange.rcPage = rectPage;

            IntPtr res = IntPtr.Zero;

            IntPtr wpar = IntPtr.Zero;
            // wParam 1 makes the control render, not only measure.
            wpar = new IntPtr(1);

            IntPtr lpar = IntPtr.Zero;
            // SendMessage takes the structure's address as lParam, so the structure is copied into
            // unmanaged memory. The buffer is freed right after the call returns.
            lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lpar, false);

            res = SendMessage(Handle, EM_FORMATRANGE, wpar, lpar);

            Marshal.FreeCoTaskMem(lpar);

            e.Graphics.ReleaseHdc(hdc);

            return res.ToInt32();
        }

        /// <summary>
        /// Renders from charFrom onward onto any Graphics, on a page whose width is the control
        /// width plus the left margin. Widths above 600 become 800. For example, Width 550 with
        /// marginleft 60 gives 610, widened to 800 (11520 twips); Width 400 with marginleft 60
        /// keeps 460 (6624 twips).
        /// </summary>
        public int Print(Graphics g, float marginleft, float margintop, int charFrom, int marginbottom)
        {
            // Calculate the end of the text
            int charTo = this.Rtf.Length;

            int pwidth = (int)(this.Width + marginleft);
            if (pwidth > 600) pwidth = 800;

            RECT rectToPrint;
            rectToPrint.Top = (int)(margintop * anInch);
            rectToPrint.Bottom = (int)(marginbottom * anInch);
            rectToPrint.Left = (int)(marginleft * anInch);            
            rectToPrint.Right = (int)(pwidth * anInch);

            // The page starts at the origin, so its height equals marginbottom.
            Rectangle pbounds = new Rectangle(0, 0, pwidth, marginbottom);
            RECT rectPage;
            rectPage.Top = (int)(pbounds.Top * anInch);
            rectPage.Bottom = (int)(pbounds.Bottom * anInch);
            rectPage.Left = (int)(pbounds.Left * anInch);
            rectPage.Right = (int)(pwidth * anInch);

            IntPtr hdc = g.GetHdc();

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo; //Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc; //Use the same DC for measuring and rendering
            fmtRange.hdcTarget = hdc; //Point at printer hDC
            fmtRange.rc = rectToPrint; //Indicate the area on page to print
            fmtRange.rcPage = rectPage; //Indicate size of page

            IntPtr res = IntPtr.Zero;

            IntPtr wpar = IntPtr.Zero;
            wpar = new IntPtr(1);

            IntPtr lpar = IntPtr.Zero;
            lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lpar, false);

            res = SendMessage(Handle, EM_FORMATRANGE, wpar, lpar);

            Marshal.FreeCoTaskMem(lpar);

            g.ReleaseHdc(hdc);

            return res.ToInt32();
        }

        /// <summary>
        /// Works like the first overload, but takes the page bounds and the bottom and right
        /// margins as arguments instead of reading them from PrintPageEventArgs. Both right edges
        /// again stop 40 units short.
        /// </summary>
        public int Print(Graphics g, int charFrom, int charTo, int marginbottom, int marginright, System.Drawing.Rectangle bounds, float scalex, float scaley, float marginleft, float margintop)
        {
            // Calculate the area to render and print
            RECT rectToPrint;
            rectToPrint.Top = (int)((margintop + Location.Y * scaley) * anInch);
            rectToPrint.Bottom = (int)(marginbottom * anInch);
            rectToPrint.Left = (int)((marginleft + Location.X * scalex) * anInch);
            rectToPrint.Right = (int)((marginright - 40) * anInch);

            // Calculate the size of the page
            RECT rectPage;
            rectPage.Top = (int)(bounds.Top * anInch);
            rectPage.Bottom = (int)(bounds.Bottom * anInch);
            rectPage.Left = (int)(bounds.Left * anInch);
            rectPage.Right = (int)((bounds.Right - 40) * anInch);

            IntPtr hdc = g.GetHdc();

            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rectToPrint;
            fmtRange.rcPage = rectPage;

            IntPtr res = IntPtr.Zero;

            IntPtr wpar = IntPtr.Zero;
            wpar = new IntPtr(1);

            IntPtr lpar = IntPtr.Zero;
            lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lpar, false);

            res = SendMessage(Handle, EM_FORMATRANGE, wpar, lpar);

            Marshal.FreeCoTaskMem(lpar);

            g.ReleaseHdc(hdc);

            return res.ToInt32();
        }

        #endregion Public Methods


        #region Protected Properties

        protected override CreateParams CreateParams
        {
            get {
                // Mono's WinForms draws its own rich text box: there is no Windows window class to load.
                if (Type.GetType("Mono.Runtime") != null) return base.CreateParams;
                // The library loads once for the process, and its handle is kept in the static
                // field. A result below 32 includes the null failure result, which is reported
                // with the last Win32 error.
                if (moduleHandle == IntPtr.Zero) {
                    moduleHandle = LoadLibrary("msftedit.dll");
                    if (moduleHandle.ToInt64() < 32) throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Could not load Msftedit.dll");
                }
                CreateParams parameters = base.CreateParams;
                // Naming the class that msftedit.dll registers makes the window a rich edit
                // control of that version instead of the default class.
                parameters.ClassName = "RichEdit50W";

                if (this.Multiline) {
                    if ((this.ScrollBars & RichTextBoxScrollBars.Horizontal) != 0 && !this.WordWrap) {
                        // Workaround to enable horizontal scroll bar
                        parameters.Style |= 0x00100000;   // WS_HSCROLL

                        if ((this.ScrollBars & (RichTextBoxScrollBars)0x10) != 0) {
                            // Another hack to make both scroll bars appear
                            parameters.Style |= 0x2000;
                        }
                    }

                    if ((this.ScrollBars & RichTextBoxScrollBars.Vertical) != 0) {
                        parameters.Style |= 0x00200000;    // WS_VSCROLL
                        if ((this.ScrollBars & (RichTextBoxScrollBars)0x10) != 0) {
                            // Another hack to make both scroll bars appear
                            parameters.Style |= 0x2000;
                        }
                    }
                }
                if (this.BorderStyle == BorderStyle.FixedSingle && (parameters.Style & 0x800000) != 0) {
                    parameters.Style &= ~0x800000;  // Turn off WS_BORDER
                    parameters.ExStyle |= 0x200;    // Turn on WS_EX_CLIENTEDGE
                }
                return parameters;
            }
        }

        #endregion Protected Properties


        #region Private Structs

        /// <summary>
        /// The field order Left, Top, Right, Bottom matches the Win32 RECT that FORMATRANGE embeds.
        /// </summary>
        private struct RECT
        {
            public Int32 Left;
            public Int32 Top;
            public Int32 Right;
            public Int32 Bottom;
        }
        private struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }

        /// <summary>
        /// Sequential layout keeps the native field order, so StructureToPtr writes hdc, hdcTarget,
        /// rc, rcPage and chrg in that sequence.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        }


        #endregion Private Structs


        #region Dll Imports

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string path);

        [DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        #endregion Dll Imports

        /// <summary>
        /// Shared by every instance; it stays zero until the first non-Mono CreateParams call loads
        /// the library.
        /// </summary>
        private static IntPtr moduleHandle;

    }
}
