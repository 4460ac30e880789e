namespace normeto.libs {
  using System.Drawing;
  using System.Drawing.Printing;

  public partial class PagePrint {
    /// <summary>
    /// Draws one page with g. The page printers (the bill and record printouts) override this;
    /// the base draws nothing.
    /// </summary>
    protected virtual void PrintSinglePage(object sender, PrintPageEventArgs e, Graphics g) {
    }
  }
}
