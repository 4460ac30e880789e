/*
 * Renders a Windows Forms control tree onto printed pages by walking child controls and redrawing
 * each one with GDI+ at a scaled position, and can draw an invoice header and a background image
 * first. A PrintPage handler computes margins and calls printPage, which picks one source of
 * controls per page and hands each control to printControl; ListViews and DataGridViews go through
 * printListView, which draws a header row, then item rows, and breaks across pages. Paging state
 * is shared across calls: the static printLVHelp list records the next row of each ListView cut
 * off by a page break, ControlPrintContainer entries in ctrlPrintList carry per-ListView progress
 * and passed flags, and page numbers the footer. When a page ends with no more pages,
 * print_PrintPage clears the container state so the next print run starts from the first row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using normeto.opti.printing;
using normeto.opti.utilities;
using normeto.libs;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace Callaren
{
    public class CNIPrinter
    {
        /// <summary>
        /// Background image placement as x, y, width and height, in the order g.DrawImage takes
        /// them in printPage; show_background only stores an array of exactly four values.
        /// </summary>
        public int[] back_nums;
        public bool background;
        /// <summary>
        /// Encoded image bytes that printHeader decodes with Image.FromStream and draws as the
        /// header logo when iv.show_logo is set.
        /// </summary>
        public byte[] logo;
        /// <summary>
        /// Controls queued by removeControl and removeControls; printPage prints them only when
        /// there are no pending ListView rows, no top-level containers and no form.
        /// </summary>
        public ArrayList ct;
        public Control form;
        public List<TopControlPrintContainer> topCtrlPrintContList;
        public Image image;
        public Invoice_View iv;
        public bool landscape, wrapText;
        public bool list_print = false;
        /// <summary>
        /// Footer page number for multi-page ListViews; printListView increments it on each page
        /// break and sets it back to 1 once a ListView is finished.
        /// </summary>
        public int page;
        /// <summary>
        /// Scale factor applied to control positions, sizes and font sizes; the PrintPage handlers
        /// pass it as both scalex and scaley.
        /// </summary>
        public float ratio;
        /// <summary>
        /// Per-ListView print progress (nextRow, complete, passed); printPage clears passed at the
        /// start of each page and print_PrintPage clears all three after the last page.
        /// </summary>
        public List<ControlPrintContainer> ctrlPrintList;
        private List<Control> ignoreCtrlList;
        /// <summary>
        /// When true, controls are printed even if Visible is false.
        /// </summary>
        public bool ignoreControlVisibility;
        /// <summary>
        /// When true, TextBox text is drawn into the box's scaled width with no trimming instead of
        /// the default widths.
        /// </summary>
        private bool fitToField;

        /// <summary>
        /// Static registry of ListViews whose rows did not fit on the current page, each paired
        /// with the index of the first row still to print; because it is static, every printer
        /// instance shares it, and the private constructor clears it.
        /// </summary>
        public class printLVHelp
        {
            public static List<printLVHelp> lv_more = new List<printLVHelp>();
            public int next_index = 0;
            public System.Windows.Forms.ListView Lvi;
            
            /// <summary>
            /// Updates the stored index if the ListView is already registered, so a ListView is
            /// never listed twice; otherwise appends a new entry.
            /// </summary>
            public static void add(System.Windows.Forms.ListView lv, int next_index)
            {
                for (var i = 0; i < lv_more.Count; i++)
                    if (lv_more[i].Lvi == lv)
                    {
                        lv_more[i].next_index = next_index;
                        return;
                    }
                printLVHelp p = new printLVHelp();
                p.Lvi = lv;
                p.next_index = next_index;
                lv_more.Add(p);
            }
            /// <summary>
            /// Removes only the first matching entry; does nothing if the ListView is not
            /// registered.
            /// </summary>
            public static void remove(System.Windows.Forms.ListView lv)
            {
                for (var i = 0; i < lv_more.Count; i++)
                    if (lv_more[i].Lvi == lv)
                    {
                        lv_more.RemoveAt(i);
                        return;
                    }
            }
            /// <summary>
            /// Returns 0 for an unregistered ListView, so a ListView that has not been split yet
            /// prints from its first row.
            /// </summary>
            public static int getNextIndex(System.Windows.Forms.ListView lv)
            {
                for (var i = 0; i < lv_more.Count; i++)
                    if (lv_more[i].Lvi == lv)
                        return lv_more[i].next_index;
                return 0;
            }
            public static void reset()
            {
                lv_more.Clear();
            }
            
        }
        /// <summary>
        /// Pairs a top-level control with an action that printPage runs just before that control's
        /// children are printed, so one such container fills one page.
        /// </summary>
        public class TopControlPrintContainer
        {
            public delegate void ControlAction(System.Windows.Forms.Control wrap);
            public Control control;
            /// <summary>
            /// Holds the action delegates by target and method rather than by the delegate itself;
            /// the container stores them in the inherited list under the inherited lock.
            /// </summary>
            public ControlAction_WeakDelegateCollection ctrlActionWeakDelColl = new ControlAction_WeakDelegateCollection();

            public TopControlPrintContainer(Control control, ControlAction printAction)
            {
                this.control = control;
                ctrlActionWeakDelColl.Add(printAction);
            }

            public void performAction()
            {
                // Passes the stored control to each registered action through the collection's
                // Invoke.
                ctrlActionWeakDelColl.Invoke(control);
            }

            public class ControlAction_WeakDelegateCollection : WeakDelegateCollection, IDisposable
            {
                public void Add(ControlAction subscriber)
                {
                    // A null action is ignored, so a container built with a null delegate simply
                    // has no action.
                    if (subscriber == null)
                        return;

                    // Splits the delegate into its target object and MethodInfo so the collection
                    // keeps these parts and not a delegate instance.
                    WeakDelegate weakDele = new WeakDelegate();
                    weakDele.target = subscriber.Target;
                    weakDele.method = subscriber.Method;
                    lock (lockObj)
                    {
                        list.Add(weakDele);
                    }
                }
            }
        }

        /// <summary>
        /// C runtime routine that sets the floating-point control word, changing only the bits
        /// selected by its second argument; FixFPU is its only caller here.
        /// </summary>
        [DllImport("msvcrt.dll")]
        private static extern int _controlfp(int IN_New, int IN_Mask);
        private static  int _EM_INVALID = 0x00000010;
        private static int _MCW_EW = 524319;

        /// <summary>
        /// When true, the drawing calls write a code-like trace of each draw to the console; it
        /// starts false.
        /// </summary>
        private bool outPutInfo = false;
        /// <summary>
        /// Position in topCtrlPrintContList of the container to print on the next page; printPage
        /// advances it by one per page.
        /// </summary>
        private int printCtrlContList_index = 0;

        /// <summary>
        /// Every public constructor runs this first, so each new printer resets the floating-point
        /// control word and clears the shared ListView paging registry, which drops pending rows of
        /// any other printer.
        /// </summary>
        private CNIPrinter()
        {
            ct = new ArrayList();
            ratio = 1;
            page = 1;
            FixFPU();
            printLVHelp.reset();
            ctrlPrintList = new List<ControlPrintContainer>();
        }

        /// <summary>
        /// Prints at full size (ratio 1).
        /// </summary>
        public CNIPrinter(Form form)
            : this(form, 1)
        {
        }

        /// <summary>
        /// Prints a whole form with no ignore list, no header, no logo and no fitting of text
        /// boxes.
        /// </summary>
        public CNIPrinter(Form form, float ratio)
            : this(form, null, null, ratio, null, false)
        {
            
        }

        /// <summary>
        /// Accepts any Control as the root and enables the invoice header when iv is non-null;
        /// fitToBox becomes fitToField.
        /// </summary>
        public CNIPrinter(Control form, byte[] logo, float ratio, Invoice_View iv, bool fitToBox = false)
            : this(form, null, logo, ratio, iv, fitToBox)
        {
        }

        public CNIPrinter(Form form, List<Control> ignoreCtrlList, float ratio)
            : this(form, ignoreCtrlList, null, ratio, null, false)
        {
            
        }

        /// <summary>
        /// Main constructor that the other Control-based overloads chain to; the root control's
        /// children are printed unless listed in ignoreCtrlList.
        /// </summary>
        public CNIPrinter(Control form, List<Control> ignoreCtrlList, byte[] logo, float ratio, Invoice_View iv, bool fitToField = false)
            : this()
        {
            this.form = form;
            this.ignoreCtrlList = ignoreCtrlList;
            this.logo = logo;
            this.ratio = ratio;
            this.iv = iv;
            this.fitToField = fitToField;
        }

        /// <summary>
        /// Only constructor that sets list_print, which makes ListViews print just their selected
        /// items; it sets no ignore list.
        /// </summary>
        public CNIPrinter(Form form, byte[] logo, float ratio, bool list_print, Invoice_View iv, bool fitToField = false)
            : this()
        {
            this.logo = logo;
            this.form = form;
            this.ratio = ratio;
            this.list_print = list_print;
            this.iv = iv;
            this.fitToField = fitToField;
        }

        /// <summary>
        /// Passes the two class constants to _controlfp as the new value and mask.
        /// </summary>
        public static void FixFPU()
        {
            _controlfp(_MCW_EW, _EM_INVALID);
        }
        /// <summary>
        /// Scales position and size by separate factors, e.g. r = (10, 20, 100, 50) with x = 2 and
        /// y = 0.5 gives (20, 10, 200, 25).
        /// </summary>
        public static RectangleF GetScaledRectangle(float x, float y, Rectangle r)
        {
            return (new RectangleF(r.X * x, r.Y * y, r.Width * x, r.Height * y));
        }
        /// <summary>
        /// PrintPage handler that places content at the page's margin bounds and scales both axes
        /// by ratio.
        /// </summary>
        public virtual void print_PrintPage(object sender, PrintPageEventArgs e)
        {
            float scalex = ratio;
            float scaley = ratio;
            int marginleft = e.MarginBounds.Left;
            int margintop = e.MarginBounds.Top;
            bool landscape = e.PageSettings.Landscape;
            printPage(e, marginleft, margintop, scalex, scaley, landscape);
            // After the last page, each container is reset to row 0 and not complete, so
            // reprinting the same ListViews starts again from the top instead of being skipped as
            // finished.
            if (!e.HasMorePages)
            {
                if (ctrlPrintList != null)
                {
                    foreach (var i in ctrlPrintList)
                    {
                        i.complete = false;
                        i.passed = false;
                        i.nextRow = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Alternative handler that takes its origin from Dll.PrinterBounds plus a fixed offset of
        /// 30 across and 15 down; it does not reset ctrlPrintList after the last page.
        /// </summary>
        public virtual void print_PrintPage2(object sender, PrintPageEventArgs e)
        {
            Dll.PrinterBounds pb = new Dll.PrinterBounds(e);
            float scalex = ratio;
            float scaley = ratio;
            Rectangle bounds = pb.Bounds;
            int marginleft = bounds.Left + 30;
            int margintop = bounds.Top + 15;
            
            bool landscape = e.PageSettings.Landscape;
            printPage(e, marginleft, margintop, scalex, scaley, landscape);
        }

        /// <summary>
        /// Draws a calibration grid instead of the document, useful for finding where coordinates
        /// land on the paper.
        /// </summary>
        public virtual void print_PrintPage3(object sender, PrintPageEventArgs e)
        {
            //Debugging Borders
            float scalex = ratio;
            float scaley = ratio;
            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point, 0);
            Brush b = System.Drawing.Brushes.Black;

            Graphics g = e.Graphics;
            // First pass: a mark every 30 units from -60, where columns whose x is a multiple of
            // 20 (every 60 units, e.g. -60, 0, 60) show the x value instead of "+".
            for (int w = -60; w < 2000; w += 30)
            {
                for (int h = -60; h < 2000; h += 30)
                {
                    if (w % 20 == 0)
                        g.DrawString(w.ToString(), f, b, (float) w * scalex, (float) h * scaley);
                    else
                        g.DrawString("+", f, b, (float) w * scalex, (float)h * scaley);
                }
            }
            // Second pass is shifted 15 units from the first; rows where h - 15 is a multiple of
            // 20 (h = -45, 15, 75, ...) show the y value, so the two passes label both axes.
            for (int w = -45; w < 2000; w += 30)
            {
                for (int h = -45; h < 2000; h += 30)
                {
                    if ((h - 15)%20 == 0)
                        g.DrawString(h.ToString(), f, b, (float) w*scalex, (float) h*scaley);
                    else
                        g.DrawString("+", f, b, (float) w * scalex, (float) h * scaley);
                }
            }
        }

        /// <summary>
        /// Recursively draws one control and its children; marginleft and margintop are the already
        /// scaled origin of the parent, so each level adds its own scaled Location and nested
        /// coordinates accumulate.
        /// </summary>
        private void printControl(Graphics g, Control item, float scalex, float scaley, float marginleft, float margintop,
            PrintPageEventArgs e, bool landscape)
        {
            if (item != null)
            {
                // A control with a container that is already marked passed on this page is
                // skipped, so it prints at most once per page.
                ControlPrintContainer cpc = ControlPrintContainer.findContainer(item, ctrlPrintList);
                if (cpc != null)
                {
                    if(cpc.passed)
                        return;
                }
                // Location is relative to the parent, so the parent's origin passed in as the
                // margin turns it into a page position.
                float x = item.Location.X*scalex + marginleft;
               
                float y = item.Location.Y * scaley + margintop;
                if (item.Visible || ignoreControlVisibility)
                {
                    // Only the selected tab is printed; other tabs' contents never reach the page.
                    if (item is TabControl)
                    {
                        printControl(g, ((TabControl)item).SelectedTab, scalex, scaley, x, y, e, landscape);
                        return;
                    }
                    // A GroupBox gets its outline drawn and then falls through, so its children
                    // are still printed below.
                    if (item is GroupBox)
                    {
                        float height = item.Height*scaley;
                        float width = item.Width*scalex;
                        if (outPutInfo)
                        Console.WriteLine("g.DrawRectangle(Pens.Black, " + x.ToString() + ", " + y.ToString() + ", " + width.ToString() + ", " + height.ToString() + ");");
                        g.DrawRectangle(Pens.Black, x, y, width, height);
                    }
                    // DataGrid and DataGridView are excluded from recursion because their child
                    // controls are not cells; they are drawn as tables further down.
                    if (item.Controls.Count > 0 && !(item is DataGrid) && !(item is DataGridView))
                    {
                        for (int i = 0; i < item.Controls.Count; i++)
                        {
                            printControl(g, item.Controls[i], scalex, scaley, x, y, e, landscape);
                        }
                    }
                    else
                    {
                        // Buttons are left out of the printout.
                        if (item is Button)
                        {
                        }
                        else
                        {
                            if (item is CheckBox)
                            {
                                String checkText;
                                CheckBox c = (CheckBox) item;
                                // An unchecked box prints a blank line before the text and a
                                // checked one prints an X, both padded to about the same width.
                                if (!c.Checked) checkText = "___ " + item.Text;
                                else checkText = " X  " + item.Text;
                                Font f = item.Font;
                                // Font size is scaled by ratio so printed text keeps its
                                // proportion to the scaled layout.
                                f = new Font(f.FontFamily, f.Size*ratio, f.Style);
                                if (outPutInfo)
                                    Console.WriteLine("g.DrawString(" + checkText + ", f, Brushes.Black, " +
                                                      x.ToString() + ", " + y.ToString() + ", new StringFormat());");
                                g.DrawString(checkText, f, Brushes.Black, x, y, new StringFormat());
                            }
                            else
                            {
                                if (item is DataGrid)
                                {
                                    // Fixed column widths and a column order handed to CNIDataGrid
                                    // for every DataGrid, independent of the grid's own column
                                    // layout.
                                    int[] cellWidthArray = new int[]
                                    {
                                        90,
                                        300,
                                        0,
                                        70,
                                        200,
                                        0,
                                        90
                                    };
                                    int[] rearrange = new int[]
                                        {
                                            0,
                                            6,
                                            1,
                                            4,
                                            3
                                        };
                                    // Placed from the parent's origin with fixed offsets, not from
                                    // the grid's own x and y.
                                    CNIDataGrid myDataGrid = new CNIDataGrid((DataGrid) item, e.PageSettings,
                                        (DataTable) ((DataGrid) item).DataSource, cellWidthArray, marginleft + 30,
                                        margintop - 30, rearrange);

                                    // A true result from DrawDataGrid requests another page and
                                    // advances the grid's page number.
                                    if (myDataGrid.DrawDataGrid(g))
                                    {
                                        e.HasMorePages = true;
                                        myDataGrid.PageNumber++;
                                    }
                                }
                                else if (item is PictureBox)
                                {
                                    PictureBox pb = (PictureBox)item;
                                    Image image = pb.Image;
                                    if (image != null)
                                    {
                                        float height = item.Height*scaley;
                                        float width = item.Width*scalex;
                                        GraphicsUnit units = GraphicsUnit.Pixel;
                                        RectangleF newSize = new RectangleF(x, y, width, height);
                                        // Stretches the whole image, measured in pixels, into the
                                        // control's scaled rectangle.
                                        g.DrawImage(image, newSize, pb.Image.GetBounds(ref units), GraphicsUnit.Pixel);
                                    }
                                }
                                else
                                {
                                    // Text wrapping is on if this printer's wrapText is set or the
                                    // WRAP_TEXT setting is true.
                                    if (item is ListView)
                                        printListView(g, (ListView) item, scalex, scaley, x, y, e, landscape,
                                            wrapText || IniSettings.GetIniValue<bool>(IniSettings.Settings.WRAP_TEXT),0);
                                    else
                                    {
                                        if (item is RadioButton)
                                        {
                                            // Only the checked radio button of a group prints,
                                            // prefixed with X; unchecked ones print nothing.
                                            if (((RadioButton) item).Checked)
                                            {
                                                g.DrawString("X " + item.Text, item.Font, Brushes.Black, x, y,
                                                    new StringFormat());
                                            }
                                        }
                                        else
                                        {
                                            if (item is TextBox)
                                            {
                                                TextBox tb = (TextBox) item;
                                                Font f = item.Font;
                                                f = new Font(f.FontFamily, f.Size*ratio, f.Style);
                                                StringFormat sf = new StringFormat();

                                                float sWidth = (tb.Width) * scaley;

                                                float sHeight = (tb.Height) * scalex;

                                                // A single-line box gets a 1024-unit-wide layout
                                                // rectangle so its text does not wrap inside the
                                                // narrow field.
                                                if (!tb.Multiline)
                                                {
                                                    sWidth = 1024;
                                                }
                                                // Centered text needs the real scaled width, because
                                                // centering is done inside the layout rectangle.
                                                if (tb.TextAlign.Equals(HorizontalAlignment.Center))
                                                {
                                                    sf.Alignment = StringAlignment.Center;
                                                    sWidth = (tb.Width) * scalex;
                                                }
                                                if (outPutInfo)
                                                    Console.WriteLine("g.DrawString(" + tb.Name + ".Text, " +
                                                                      getFontText(f) + ", Brushes.Black, new RectangleF(" +
                                                                      x.ToString() + "f, " + y.ToString() + "f, " +
                                                                      sWidth.ToString() + "f, " +
                                                                      sHeight.ToString() + "f), sf);");
                                                // Applied last, so it overrides both width choices
                                                // above with the scaled box width and disables
                                                // trimming.
                                                if(this.fitToField){
                                                    sf.Trimming = StringTrimming.None;
                                                    sf.FormatFlags = StringFormatFlags.FitBlackBox;
                                                    sWidth = (tb.Width) * scalex;
                                                }
                                                g.DrawString(item.Text, f, Brushes.Black, new RectangleF(x, y, sWidth, sHeight), sf);
                                            }
                                            else
                                            {
                                                if (item is Label)
                                                {
                                                    Label label = (Label) item;
                                                    StringFormat sf = new StringFormat();
                                                    // DrawString at a point aligns text around that
                                                    // point, so x moves to the middle for centered
                                                    // labels and to the right edge for right-aligned
                                                    // ones; the shift uses the unscaled Width, and other
                                                    // alignments print from the left edge.
                                                    if (label.TextAlign.Equals(ContentAlignment.MiddleCenter))
                                                    {
                                                        x += item.Width/2;
                                                        sf.Alignment = StringAlignment.Center;
                                                    }
                                                    else
                                                    {
                                                        if (label.TextAlign.Equals(ContentAlignment.MiddleRight))
                                                        {
                                                            x += item.Width;
                                                            sf.Alignment = StringAlignment.Far;
                                                        }
                                                    }
                                                    Font f = item.Font;
                                                    f = new Font(f.FontFamily, f.Size*ratio, f.Style);
                                                    if (outPutInfo)
                                                        Console.WriteLine("g.DrawString(" +
                                                                          (!string.IsNullOrEmpty(item.Name)
                                                                              ? item.Name + ".Text"
                                                                              : "\"" + item.Text + "\"") + ", " +
                                                                          f.ToString() + ", Brushes.Black, " +
                                                                          x.ToString() + "f, " +
                                                                          y.ToString() + "f, sf);");
                                                    // A doubled ampersand is shown as a single one in a
                                                    // label, so it is collapsed to match the screen.
                                                    g.DrawString(item.Text.Replace("&&", "&"), f, Brushes.Black, x, y, sf);
                                                }
                                                else
                                                {
                                                    // DataGridView is printed as a ListView built from
                                                    // its contents by GridField, always using the
                                                    // WRAP_TEXT setting.
                                                    if (item is DataGridView)
                                                    {
                                                        printListView(g, GridField.DataGridViewToListView((DataGridView) item),
                                                            scalex, scaley,
                                                            x, y, e, landscape,
                                                            IniSettings.GetIniValue<bool>(IniSettings.Settings.WRAP_TEXT),0);
                                                    }
                                                    else
                                                    {
                                                        // TabPages are containers; an empty one prints
                                                        // nothing, while any other control without children
                                                        // prints its Text.
                                                        if (!(item is TabPage))
                                                        {
                                                            Font f = item.Font;
                                                            f = new Font(f.FontFamily, f.Size*ratio, f.Style);
                                                            if (outPutInfo)
                                                                Console.WriteLine("g.DrawString(" + item.Name +
                                                                                  ".Text, " +
                                                                                  getFontText(f) +
                                                                                  ", Brushes.Black, " + x.ToString() +
                                                                                  ", " +
                                                                                  y.ToString() +
                                                                                  ", new StringFormat());");
                                                            g.DrawString(item.Text, f, Brushes.Black, x, y,
                                                                new StringFormat());
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Marks a tracked control as printed for this page; printPage clears the flag
                // again before the next page.
                if (cpc != null)
                    cpc.passed = true;
            }
        }

        /// <summary>
        /// Renders a Font as C#-like constructor text for the console trace only.
        /// </summary>
        private String getFontText(Font f)
        {
            return "new Font(" + f.Name + "," + f.Size.ToString() + "f,FontStyle." + f.Style.ToString() + ")";
        }

        /// <summary>
        /// Draws the invoice header at fixed positions onto either a Graphics or a pdfHelper; any
        /// other object draws nothing.
        /// </summary>
        public static void printHeader(Object o, Invoice_View iv, byte[] logo)
        {
            Font lbox_font = new Font(FontFamily.GenericSansSerif, 10);
            Font rbox_font = new Font(FontFamily.GenericSansSerif, 10);
            // Both boxes default to a 10-point sans-serif font, replaced by the first and second
            // entries of iv.fonts when those are set; the fonts array needs at least two entries.
            if (iv.fonts != null)
            {
                if (iv.fonts[0] != null)
                {
                    lbox_font = iv.fonts[0];
                }
                if (iv.fonts[1] != null)
                {
                    rbox_font = iv.fonts[1];
                }
            }

            if (o is Graphics)
            {
                Graphics g = (Graphics)o;
                // Left box at (40, 40) and right box at (550, 40), with the logo in a 260 by 100
                // area at (275, 40) between them.
                g.DrawString(iv.left_box, lbox_font, Brushes.Black, new PointF(40, 40), new StringFormat());
                g.DrawString(iv.right_box, rbox_font, Brushes.Black, new PointF(550, 40), new StringFormat());
                
                try
                {
                    // Any failure decoding or drawing the logo is swallowed, so a bad image leaves
                    // the header text intact.
                    if (iv.show_logo && logo != null && logo.Length > 0)
                    { 
                        MemoryStream ms = new MemoryStream(logo);
                        g.DrawImage(Image.FromStream(ms), 275, 40, 260, 100);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (o is pdfHelper)
            {
                pdfHelper p = (pdfHelper)o;
                p.DrawString(iv.left_box, lbox_font, Color.Black, 40, 40, new StringFormat());
                p.DrawString(iv.right_box, rbox_font, Color.Black, 550, 40, new StringFormat());
                try
                {
                    if (iv.show_logo && logo != null && logo.Length > 0)
                    { 
                        MemoryStream ms = new MemoryStream(logo);
                        // The PDF path uses its own logo rectangle instead of the 260 by 100 area
                        // used for Graphics.
                        p.DrawImage(Image.FromStream(ms), new Rectangle(275, 40, -15, 60));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Draws a ListView as a bordered table and continues it across pages: rows start at the
        /// index stored in printLVHelp, and when the page height limit is passed it stores the next
        /// index and requests another page. With wrap on, long cell text is broken into lines and
        /// progress is also tracked in a ControlPrintContainer. master_itemheight, when non-zero,
        /// fixes the row height. Any exception ends this ListView's drawing silently.
        /// </summary>
        public void printListView(Graphics g, ListView listView1, float scalex, float scaley, float marginleft, float margintop, PrintPageEventArgs e, bool landscape, bool wrap, int master_itemheight)
        {
            try
            {
                ControlPrintContainer cpc = null;
                // The container is looked up only in wrap mode; in non-wrap mode cpc stays null
                // and only printLVHelp tracks progress.
                if (wrap)
                {
                    bool found = false;
                    int lastRow = 0;
                    foreach (ControlPrintContainer i in ctrlPrintList)
                    {
                        if(i.ctrl != null)
                            if(listView1 == i.ctrl)
                            {
                                cpc = i;
                                lastRow = cpc.nextRow;
                                // A ListView already finished in this print run is not drawn
                                // again.
                                if (cpc.complete)
                                    return;
                                found = true;
                                break;
                            }
                    }
                    // First time this ListView is seen: a container starting at row 0 is added so
                    // later pages can find it.
                    if (!found)
                    {
                        cpc = new ControlPrintContainer(listView1, lastRow);
                        ctrlPrintList.Add(cpc);
                    }
                }
                Brush gray = Brushes.Gainsboro;
                bool scrollable = listView1.Scrollable;
                // Scrolling is turned off while drawing and restored before each return, so row
                // bounds are read with scrolling disabled.
                listView1.Scrollable = false;
                IList lvi = null;
                // list_print prints just the selected items; an empty collection draws nothing,
                // not even the header row.
                if (!list_print)
                {
                    lvi = listView1.Items;
                }
                else
                {
                    lvi = listView1.SelectedItems;
                }
                if (lvi.Count > 0)
                {
                    StringFormat sf = new StringFormat();
                    sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // Row height is 20 unless master_itemheight is set, otherwise the first item's
                    // on-screen height scaled by scaley; an int in Tag overrides all of these.
                    float itemHeight = 20;
                    if (master_itemheight != 0)
                        itemHeight = master_itemheight;
                    else
                    {
                        try
                        {
                            itemHeight = ((ListViewItem) lvi[0]).Bounds.Height*scaley;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (listView1.Tag is int)
                        itemHeight = (int) listView1.Tag;

                    // Header cells use the bold font and data cells the regular one, both scaled
                    // by scaley.
                    Font bold = new Font(listView1.Font.FontFamily, listView1.Font.Size*scaley, FontStyle.Bold);
                    Font reg = new Font(listView1.Font.FontFamily, listView1.Font.Size*scaley, FontStyle.Regular);

                    float startx = listView1.Bounds.X*scalex + marginleft;
                    float starty = listView1.Bounds.Y*scaley + margintop;
                    float current_x = startx;
                    // The column header row is repeated on every page; columns whose scaled width
                    // truncates to 0 are skipped, here and in the data rows.
                    for (int i = 0; i < listView1.Columns.Count; i++)
                    {
                        ColumnHeader ch = listView1.Columns[i];
                        int w = (int) (ch.Width*scalex);
                        if (w != 0)
                        {
                            if (ch.TextAlign.Equals(HorizontalAlignment.Right))
                            {
                                sf.Alignment = StringAlignment.Far;
                            }
                            else
                            {
                                sf.Alignment = StringAlignment.Near;
                            }
                            sf.Trimming = StringTrimming.EllipsisCharacter;
                            // Header cells are 2 units taller than data rows, which is why starty
                            // advances by itemHeight + 2 below.
                            RectangleF r = new RectangleF(current_x, starty, w, itemHeight + 2);
                            g.FillRectangle(gray, r);
                            g.DrawString(ch.Text, bold, Brushes.Black, r, sf);
                            current_x += w;
                        }
                    }
                    starty += itemHeight + 2;
                    // Starting at the stored index makes a continued page resume where the last
                    // page broke off.
                    for (int j = printLVHelp.getNextIndex(listView1); j < lvi.Count; j++)
                    {
                        if (wrap)
                        {
                            // Records the row after this one as the resume point before drawing
                            // it.
                            cpc.nextRow = j + 1;
                            int maxrows = 1;
                            ListViewItem lvisub = ((ListViewItem) lvi[j]);
                            current_x = startx;
                            RectFDummy[] dummyRect = new RectFDummy[listView1.Columns.Count];
                            for (int i = 0; i < listView1.Columns.Count; i++)
                            {
                                int rows = 1;
                                ColumnHeader ch = listView1.Columns[i];
                                int w = (int) (ch.Width*scalex);
                                if (w != 0)
                                {
                                    if (ch.TextAlign.Equals(HorizontalAlignment.Right))
                                    {
                                        sf.Alignment = StringAlignment.Far;
                                    }
                                    else
                                    {
                                        sf.Alignment = StringAlignment.Near;
                                    }
                                    RectangleF r = new RectangleF(current_x, starty, w, itemHeight);
                                    // Items with fewer subitems than columns leave the extra cells
                                    // blank but still bordered.
                                    if (lvisub.SubItems.Count > i)
                                    {
                                        SizeF ss = g.MeasureString(lvisub.SubItems[i].Text, reg, new PointF(), sf);
                                        // Only text that does not fit the cell on one line goes
                                        // through the manual breaking below; fitting text is drawn
                                        // once in the cell rectangle.
                                        if (ss.Width >= r.Width ||
                                            ss.Height >= r.Height)
                                        {
                                            string st = lvisub.SubItems[i].Text;
                                            List<string> sl = new List<string>();
                                            StringBuilder sb = new StringBuilder();
                                            for (int k = 0; k < st.Length; k++)
                                            {
                                                // Tabs are dropped; a line is flushed only on the
                                                // second of two consecutive CR/LF characters, so
                                                // "a\r\nb" prints "a" and then "b" on the next row,
                                                // while a lone "\n" in "a\nb" flushes nothing and
                                                // gives "ab".
                                                if (st[k].Equals('\t'))
                                                {
                                                }
                                                else
                                                    if (st[k].Equals('\r') || st[k].Equals('\n'))
                                                    {
                                                        bool endofline = false;
                                                        if (k != 0)
                                                        {
                                                            if (st[k - 1].Equals('\r') || st[k - 1].Equals('\n'))
                                                                endofline = true;
                                                        }
                                                        if (endofline)
                                                        {
                                                            g.DrawString(sb.ToString(), reg, Brushes.Black, r.X,
                                                                r.Y + itemHeight*(rows - 1));
                                                            sb.Remove(0, sb.Length);
                                                            rows++;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Adding characters until the next one would
                                                        // overflow the cell width: the current line is drawn
                                                        // at row rows and a new row starts, e.g. an 80-wide
                                                        // cell with 10-wide characters puts 8 characters per
                                                        // line.
                                                        if (
                                                            g.MeasureString(sb.ToString() + st[k], reg, new PointF(), sf)
                                                                .Width > r.Width)
                                                        {
                                                            g.DrawString(sb.ToString(), reg, Brushes.Black, r.X,
                                                                r.Y + itemHeight*(rows - 1));
                                                            sb.Remove(0, sb.Length);
                                                            rows++;
                                                        }
                                                        // The final character is appended and the last
                                                        // partial line drawn; earlier characters only
                                                        // accumulate.
                                                        if (k == st.Length - 1)
                                                        {
                                                            sb.Append(st[k]);
                                                            g.DrawString(sb.ToString(), reg, Brushes.Black, r.X,
                                                                r.Y + itemHeight*(rows - 1));
                                                        }
                                                        else
                                                            sb.Append(st[k]);
                                                    }
                                            }
                                            
                                        }
                                        else
                                        {
                                            g.DrawString(lvisub.SubItems[i].Text, reg, Brushes.Black, r, sf);
                                        }
                                    }
                                    // The row is as tall as its tallest wrapped cell, so all cells
                                    // of the row share the height itemHeight * maxrows.
                                    if (rows > maxrows) maxrows = rows;
                                    // Cell borders are drawn only after every column is measured,
                                    // so only the position and width are kept here; zero-width
                                    // columns leave null entries that the loop below skips.
                                    dummyRect[i] = new RectFDummy(r.X, r.Y, r.Width, 0);
                                    current_x += w;
                                }
                            }
                            foreach (RectFDummy rec in dummyRect)
                            {
                                if (rec == null) continue;
                                g.DrawRectangle(Pens.Gainsboro, rec.x, rec.y, rec.width, itemHeight*maxrows);
                            }
                            starty += itemHeight*maxrows;
                            cpc.passed = true;
                            // The container is marked complete once the last item has been drawn.
                            if (j == lvi.Count - 1)
                                cpc.complete = true;
                        }
                        else
                        {
                            // Without wrapping, each cell is one line clipped with an ellipsis and
                            // the row has a fixed height.
                            ListViewItem lvisub = ((ListViewItem) lvi[j]);
                            current_x = startx;
                            for (int i = 0; i < listView1.Columns.Count; i++)
                            {
                                ColumnHeader ch = listView1.Columns[i];
                                int w = (int) (ch.Width*scalex);
                                if (w != 0)
                                {
                                    if (ch.TextAlign.Equals(HorizontalAlignment.Right))
                                    {
                                        sf.Alignment = StringAlignment.Far;
                                    }
                                    else
                                    {
                                        sf.Alignment = StringAlignment.Near;
                                    }
                                    sf.Trimming = StringTrimming.EllipsisCharacter;
                                    RectangleF r = new RectangleF(current_x, starty, w, itemHeight);
                                    if (lvisub.SubItems.Count > i)
                                        g.DrawString(lvisub.SubItems[i].Text, reg,
                                            Brushes.Black, r, sf);
                                    g.DrawRectangle(Pens.Gainsboro, r.X, r.Y, r.Width, r.Height);
                                    current_x += w;
                                }
                            }
                            starty += itemHeight;
                        }
                        // The page is full once starty passes 1000 in portrait or 780 in
                        // landscape, checked after a row is drawn, so the crossing row stays on
                        // this page. Example: starty starts at 122 after a 100 top and a 20 header
                        // plus 2; with 20-high rows it passes 1000 after row index 43, so 44 rows
                        // print and index 44 is stored.
                        if (((!landscape) && (starty > 1000)) || (landscape && (starty > 780)))
                        {
                            // Registering the ListView makes the next printPage print only pending
                            // ListViews, starting at this index.
                            printLVHelp.add(listView1, j + 1);
                            e.HasMorePages = true;
                            g.DrawString("Page " + page, new Font(FontFamily.GenericSansSerif, 8),
                                Brushes.Black, 725, 1030);
                            page++;
                            listView1.Scrollable = scrollable;

                            return;
                        }
                    }
                    // A footer is written on the last page only when the list spanned pages; a
                    // single-page list gets none.
                    if (!(page == 1))
                        g.DrawString("Page " + page, new Font(FontFamily.GenericSansSerif, 8),
                            Brushes.Black, 725, 1030);
                    listView1.Scrollable = scrollable;
                    // Finished ListViews leave the registry and page returns to 1 for the next
                    // list.
                    printLVHelp.remove(listView1);
                    page = 1;
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Draws one page: clears the per-page passed flags, draws the header and background, then
        /// prints from exactly one source chosen in this order: pending ListView continuations, the
        /// next top-level container, the root form's children, or the queued controls in ct.
        /// Controls in ignoreCtrlList are skipped in the last three.
        /// </summary>
        public virtual void printPage(PrintPageEventArgs e, int marginleft, int margintop, float scalex, float scaley, bool landscape)
        {
            foreach (var l in ctrlPrintList) l.passed = false;
            Graphics g = e.Graphics;

            if (iv != null)
            {
                if (outPutInfo)
                    Console.WriteLine("printHeader(g, this.iv, logo);");
                printHeader(g, this.iv, logo);
                // Content is pushed 140 units down to clear the header drawn above it.
                margintop += 140;
            }
            
            if (background && image != null)
            {
                if (outPutInfo)
                    Console.WriteLine("g.DrawImage(this.image, " + back_nums[0].ToString() + ", " + back_nums[1].ToString() +
                                      ", " + back_nums[2].ToString() + ", " + back_nums[3].ToString() + ");");
                g.DrawImage(image, back_nums[0], back_nums[1], back_nums[2], back_nums[3]);
            }
            // While any ListView has rows left, continuation pages print only those ListViews,
            // each resuming at its stored row.
            if (printLVHelp.lv_more.Count > 0)
            {
                if (outPutInfo)
                    Console.WriteLine("this.printListView(g, currentItem, scalex, scaley, " + ((float)marginleft).ToString() +
                                      ", " + ((float)margintop).ToString() + ", e, " + landscape.ToString() + ");");
                for (int j = 0; j < printLVHelp.lv_more.Count; j++)
                    printListView(g, printLVHelp.lv_more[j].Lvi, scalex, scaley, marginleft,
                        margintop, e, landscape, wrapText || IniSettings.GetIniValue<bool>(IniSettings.Settings.WRAP_TEXT),0);
            }
            else if (ValneVo.NotNullOrEmpty(topCtrlPrintContList))
            {
                // Once every top-level container has been printed, further pages draw only header
                // and background.
                if(printCtrlContList_index >= topCtrlPrintContList.Count) return;
                TopControlPrintContainer topCtrlPrintCont = topCtrlPrintContList[printCtrlContList_index];
                // The container's action runs before its children are read, so it can change them
                // before they are drawn.
                topCtrlPrintCont.performAction();
                for (int i = 0; i < topCtrlPrintCont.control.Controls.Count; i++)
                {
                    Control myControl = topCtrlPrintCont.control.Controls[i];
                    if (ValneVo.NotNullOrEmpty(ignoreCtrlList) && ignoreCtrlList.Contains(myControl))
                        continue;
                    printControl(g, myControl, scalex, scaley, marginleft, margintop, e, landscape);
                }
                printCtrlContList_index++;
                // Assigned after the children are printed, so it reflects only whether more
                // containers remain.
                e.HasMorePages = printCtrlContList_index < topCtrlPrintContList.Count;
            }
            else if (form != null)
            {
                // Null entries are skipped; each child starts from the page margins.
                for (int i = 0; i < form.Controls.Count; i++)
                {
                    if (form.Controls[i] == null)
                        continue;
                    
                    Control myControl = this.form.Controls[i];

                    if (ValneVo.NotNullOrEmpty(ignoreCtrlList) && ignoreCtrlList.Contains(myControl))
                        continue;
                    printControl(g, myControl, scalex, scaley, marginleft, margintop, e,
                        landscape);
                }
            }
            else
            {
                // Only entries that are Controls are printed; other objects in the list are
                // ignored.
                for (int i = 0; i < ct.Count; i++)
                {
                    if (ct[i] == null)
                        continue;
                    if (ct[i] is Control)
                    {
                        Control myControl = (Control) ct[i];
                        if (ValneVo.NotNullOrEmpty(ignoreCtrlList) && ignoreCtrlList.Contains(myControl))
                            continue;
                        printControl(g, myControl, scalex, scaley, marginleft, margintop, e,
                            landscape);
                    }
                }
            }
        }

        /// <summary>
        /// Queues the control in ct for printing when no form or top-level list is set.
        /// </summary>
        public virtual void removeControl(Control temp)
        {
            ct.Add(temp);
        }

        /// <summary>
        /// Queues every control of the collection in order; a null collection adds nothing.
        /// </summary>
        public virtual void removeControls(Control.ControlCollection temp)
        {
            if (temp != null)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    ct.Add(temp[i]);
                }
            }
        }

        /// <summary>
        /// A non-null array of any length other than four turns the background off; a null array
        /// leaves the current setting unchanged.
        /// </summary>
        public virtual void show_background(int[] nums)
        {
            if (nums != null)
            {
                background = nums.Length == 4;
                if (background)
                {
                    back_nums = nums;
                }
            }
        }
    }
}
