/*
 * Prints a document page through a PrintPage event handler. The page goes either straight onto the
 * printer Graphics or, when more pages or copies per sheet are allowed, into a bitmap per page
 * that is placed as a scaled tile on one sheet. The fields hold the sheet geometry computed on
 * each call, plus the page and copy counters that advance as tiles are drawn. Subclasses hook in
 * through headerHeight, setLandscape, postSubPrintShouldBreak, postPrint and the PrintSinglePage
 * overload taking a Graphics, which does the actual drawing.
 */
using normeto.opti.utilities;
using System.Data.SqlClient;
using System.Drawing;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Xml.Serialization;
using MySql.Data.MySqlClient;

namespace normeto.libs {
  public partial class PagePrint {
    protected NORMETOAdmin admin;
    public int page;
    public bool landscape;
    public bool subLandscape;
    public bool allowMorePps;
    public int pagesPerSheet; //pages printed per sheet of paper
    public bool allowMoreCps;
    public int copiesPerSheet; //copies per sheet of paper

    public SizeF pageSizeF;
    public SizeF pageWithMarginsSizeF;
    public SizeF pageMarginsSizeF;
    public SizeF pageWithMarginsSizeF2;
    public SizeF pageWithMarginsSizeF3;
    public SizeF dpiSizeF;
    public SizeF scaledPageSizeF;
    public PointF nextStartPointF;

    public int pageIndex;
    public int copyIndex;

    /// <summary>
    /// Space reserved above the tiles on a tiled sheet; it shrinks the usable height and pushes the
    /// first row down.
    /// </summary>
    protected virtual float headerHeight {
      get {
        return 0;
      }
    }

    public PagePrint()
      : this(null) {
    }

    public PagePrint(NORMETOAdmin admin) {
      this.admin = admin;
    }

    public void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
      if (sender == null || e == null)
        return;

      // Both counts are re-read from NORMETOAdmin on every call and default to 1 unless the
      // matching allow flag is set. With both at 1 the page is drawn directly and the page counter
      // moves on by one.
      pagesPerSheet = 1;
      if (allowMorePps)
        pagesPerSheet = NORMETOAdmin.getPrintingPagesPerSheet();

      copiesPerSheet = 1;
      if (allowMoreCps)
        copiesPerSheet = NORMETOAdmin.getPrintingCopiesPerSheet();


      setLandscape(e);
      pageIndex = 1;

      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
      e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
      e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

      if (pagesPerSheet == 1 && copiesPerSheet == 1) {
        PrintSinglePage(sender, e);
        page++;
        postPrint(e);
      }
      else {
        bool subLandscape = landscape;
        int numPagesHigh = 1;
        int numPagesWide = 1;

        // Every copy needs a slot, so the slot count rises to copiesPerSheet; for example, 1 page
        // and 2 copies gives 2 slots. Two slots turn the tiles opposite to the sheet and stack
        // them along its longer side, four slots make a 2 by 2 grid, and any other count keeps a 1
        // by 1 grid.
        if (copiesPerSheet > pagesPerSheet)
          pagesPerSheet = copiesPerSheet;

        if (pagesPerSheet == 2) {
          subLandscape = !landscape; //2up printing:  Landscape vs Portrait
          if (landscape)
            numPagesWide = 2;
          else
            numPagesHigh = 2;
        }
        else if (pagesPerSheet == 4) {
          numPagesWide = 2;
          numPagesHigh = 2;
        }

        pageSizeF = e.PageBounds.Size;
        pageWithMarginsSizeF = e.MarginBounds.Size;
        // Each side's margin is half the gap between page and margin bounds; for example, an 850
        // by 1100 page with 650 by 900 margin bounds gives 100 by 100.
        pageMarginsSizeF = new SizeF((pageSizeF.Width - pageWithMarginsSizeF.Width) / 2, (pageSizeF.Height - pageWithMarginsSizeF.Height) / 2);

        pageWithMarginsSizeF2 = new SizeF(pageWithMarginsSizeF.Width, pageWithMarginsSizeF.Height - headerHeight);
        pageWithMarginsSizeF3 = pageWithMarginsSizeF2;
        // pageWithMarginsSizeF3 is the size each page is drawn at, with width and height swapped
        // when tiles turn against the sheet. scaledPageSizeF is the tile slot: the header-reduced
        // area divided by the grid.
        if (subLandscape != landscape)
          pageWithMarginsSizeF3 = new SizeF(pageWithMarginsSizeF2.Height, pageWithMarginsSizeF2.Width);

        dpiSizeF = new SizeF(e.Graphics.DpiX, e.Graphics.DpiY);
        if (pagesPerSheet == 1)
          scaledPageSizeF = pageWithMarginsSizeF2;
        else
          scaledPageSizeF = new SizeF(pageWithMarginsSizeF2.Width / numPagesWide, pageWithMarginsSizeF2.Height / numPagesHigh);
        nextStartPointF = new PointF();
        copyIndex = 0;
        for (int pageIndex = 1; pageIndex <= pagesPerSheet; pageIndex++) {
          this.pageIndex = pageIndex;

          // copyIndex restarts at 1 after each full set of copies. With 2 copies on 2 slots, the
          // first tile leaves page unchanged and the second advances it, so both tiles draw at the
          // same page value.
          if (copyIndex == 0 || copyIndex > copiesPerSheet)
            copyIndex = 1;

          #region Draw A Custom Bitmap for the Page...(will be shrunk when putting multiple pages on a sheet)
          Bitmap bitmap = null;

          SizeF pageSizeF2;
          // The page size is converted from the printer's page units to pixels at the printer DPI.
          // If that conversion fails, the handler returns without drawing the remaining tiles or
          // calling postPrint.
          if (!NORMETODrawing.convertSize(NORMETODrawing.Device.Printer, e.Graphics.PageUnit, GraphicsUnit.Pixel, dpiSizeF, pageWithMarginsSizeF3, out pageSizeF2))
            return;
          bitmap = new Bitmap((int)pageSizeF2.Width, (int)pageSizeF2.Height, e.Graphics);

          SizeF bitmapSizeF = new SizeF(bitmap.Width, bitmap.Height);
          Graphics gBitmap = Graphics.FromImage(bitmap);
          gBitmap.TextRenderingHint = e.Graphics.TextRenderingHint;
          gBitmap.SmoothingMode = e.Graphics.SmoothingMode;
          gBitmap.PixelOffsetMode = e.Graphics.PixelOffsetMode;
          gBitmap.InterpolationMode = e.Graphics.InterpolationMode;
          PrintSinglePage(sender, e, gBitmap);
          #endregion Draw A Custom Bitmap for the Page...(will be shrunk when putting multiple pages on a sheet)

          #region Calculate X and Y for each copy on the page...

          float x = 0, y = 0;

          // Worked case, 2 slots on a portrait sheet: tile 1 sits at the left margin and at the
          // top margin plus header. Tile 2 keeps the left margin through the portrait clause,
          // while its y moves down one slot height, so the tiles stack vertically. On a landscape
          // sheet the clauses swap: y stays at the top and x steps right.
          if (pageIndex == 1 || pageIndex % 2 == 1 || (landscape != subLandscape && landscape == false && pagesPerSheet == 2))
            x = pageMarginsSizeF.Width;
          else
            x = nextStartPointF.X + scaledPageSizeF.Width;

          if (pageIndex == 1 || (pageIndex <= 2 && landscape == subLandscape) || (landscape != subLandscape && landscape == true && pagesPerSheet == 2))
            y = pageMarginsSizeF.Height + headerHeight;
          else
            y = nextStartPointF.Y + scaledPageSizeF.Height;

          nextStartPointF = new PointF(x, y);
          #endregion Calculate X and Y for each copy on the page...

          #region Resize the custom bitmap and draw it on the printout...
          // The bitmap is halved in each dimension, then FitToRect works out the target rectangle
          // from the slot and the halved size.
          Bitmap resizedBitmap = NORMETODrawing.ResizeImage(bitmap, new SizeF(bitmap.Width / 2, bitmap.Height / 2), true);
          bitmapSizeF = new SizeF(resizedBitmap.Width, resizedBitmap.Height);
          e.Graphics.DrawImage(resizedBitmap, NORMETODrawing.FitToRect(new RectangleF(nextStartPointF, scaledPageSizeF), bitmapSizeF));
          #endregion Resize the custom bitmap and draw it on the printout...

          if (copyIndex >= copiesPerSheet)
            page++;

          copyIndex++;

          // A subclass can stop filling the sheet early; postPrint still runs after the loop.
          if (postSubPrintShouldBreak(e)) {
            break;
          }
        }

        postPrint(e);
      }
    }

    protected virtual void setLandscape(System.Drawing.Printing.PrintPageEventArgs e) {
      // One INI setting sets the page's landscape flag, the printer's default page settings and
      // the landscape field together in one chained assignment.
      e.PageSettings.Landscape = landscape = e.PageSettings.PrinterSettings.DefaultPageSettings.Landscape = IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Landscape_View);
    }

    protected virtual bool postSubPrintShouldBreak(System.Drawing.Printing.PrintPageEventArgs e) {
      return false;
    }

    protected virtual void postPrint(System.Drawing.Printing.PrintPageEventArgs e) {
    }

    protected void PrintSinglePage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
      PrintSinglePage(sender, e, e.Graphics);
    }

    /// <summary>
    /// The number of pages the document has; a subclass with more pages says how many.
    /// </summary>
    protected virtual int PageCount {
      get {
        return 1;
      }
    }
  }
}
