/*
 * Renders a billing invoice onto GDI+ print pages from the live state of a billPage. The custom
 * view radio button chooses between a fixed layout (print_Invoice) and a designer-based layout
 * (print_Invoice3). A print_Invoice page draws top-down: header and tax ID, address and invoice
 * details, optional header text, a diagnosis table, a transaction table with balances, and the
 * footer. A float height carries the current y position, and each helper's return value advances
 * it. Progress across pages is kept in Print_page: zero means the first page, any other value is a
 * resume point. Any overflow sets e.HasMorePages and returns early. PrintSinglePage resets and
 * snapshots the counters so every copy restarts from the same point.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.printing;
using Callaren;

namespace Insight3
{
    /// <summary>
    /// Keeps a reference to the billPage whose controls and data are read each time a page is
    /// drawn; the drawing entry points return early when it is null.
    /// </summary>
    public class billPage_print : PagePrint
    {
        #region "Print Invoice - Variables"
        private billPage billPage;
        /// <summary>
        /// print_page holds progress while pageIndex is 1, print_pageTemp for any other pageIndex,
        /// and print_pagePrev is the snapshot that later copies rewind to.
        /// </summary>
        private int print_page = 0;
        private int print_pageTemp = 0;
        private int print_pagePrev = 0;

        /// <summary>
        /// The drawing methods read and write progress only through this property, so the same code
        /// works for either counter; PrintSinglePage alone touches the fields directly.
        /// </summary>
        private int Print_page
        {
            get { if (pageIndex == 1) return print_page; else return print_pageTemp; }
            set { if (pageIndex == 1) print_page = value; else print_pageTemp = value; }
        }

        /// <summary>
        /// Reports a single page; further pages are requested by the drawing code setting
        /// e.HasMorePages rather than by this count.
        /// </summary>
        protected override int PageCount
        {
            get { return 1; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only stores the page reference and base options; no print state is computed until
        /// PrintSinglePage runs.
        /// </summary>
        public billPage_print(NORMETOAdmin admin, billPage billPage)
            : base(admin)
        {
            this.billPage = billPage;
            allowMorePps = false;
            allowMoreCps = true;
        }
        #endregion
        #region PrintSinglePage()

        protected override void PrintSinglePage(Object sender, PrintPageEventArgs e, Graphics g)
        {
            // At the start of a job (page 0 of pageIndex 1) all three counters are cleared, so a
            // new job never resumes from where a previous job stopped.
            if (page == 0 && pageIndex == 1) { print_page = 0; print_pageTemp = 0; print_pagePrev = 0; }
            // The first copy records where pageIndex 1 stood before drawing, giving later copies a
            // point to restart from.
            if (pageIndex == 1 && copyIndex == 1) print_pagePrev = print_page;
            // For later copies beyond pageIndex 1 the temporary counter is rewound to that
            // snapshot, so a second copy starts at the same row the first one did instead of where
            // it ended.
            if (pageIndex > 1 && copyIndex > 1) print_pageTemp = print_pagePrev;

            if (billPage == null) return;

            // Only the custom view goes to the designer layout; column and row views both go to
            // print_Invoice, and printBillCodes chooses between them.
            if (billPage.RdoViewCustom.Checked) print_Invoice3(sender, e, g);
            else print_Invoice(sender, e, g);
        }
        #endregion

        #region "Print Invoice"

        /// <summary>
        /// Builds one page of the fixed layout top-down with a running y in height; any section
        /// that sets e.HasMorePages ends the page at once, so the footer is drawn only after the
        /// transaction table has finished.
        /// </summary>
        public void print_Invoice(Object sender, PrintPageEventArgs e, Graphics g)
        {
            if (billPage == null) return;

            // Per-location view settings drive the header, the tax ID visibility, the side of the
            // address block, the header text and its font.
            Invoice_View inv_view = admin.getInvoiceView(billPage.getOldLocationID());
            Font prnFont;
            float height;

            #region Header

            // The company header and logo are redrawn on every page when billPage.c is set, while
            // the tax ID line inside is limited to the first page.
            if (billPage.c != null)
			{
				byte[] logo_bytes = admin.getCompLogo(inv_view.locid);
				
				CNIPrinter.printHeader(g, inv_view, logo_bytes);
				
                #region "Printing TaxID"
				if(Print_page == 0) 	// print customer info.
				{
                    // The location's tax ID is the default; a selected provider with a non-empty
                    // taxid replaces it.
                    string taxID = billPage.c.getTaxID(inv_view.locid);
                    if (billPage.CboOldInvProvider.SelectedItem is Employee)
                    {
                        Employee provider = (Employee)billPage.CboOldInvProvider.SelectedItem;
                        if (!String.IsNullOrEmpty(provider.taxid))
                        {
                            taxID = provider.taxid;
                        }
                    }

                    if (inv_view.show_taxid && !string.IsNullOrEmpty(taxID))
                    {
                        // A leading asterisk is stripped before printing, e.g. "*ABC" is printed
                        // as "ABC".
                        if (taxID.StartsWith("*"))
                        {
                            taxID = taxID.Substring(1);
                        }
                        // Centred on x 400 at y 176, the same line the invoice label uses.
                        StringFormat center = new StringFormat();
                        center.Alignment = StringAlignment.Center;
                        g.DrawString("For insurance purposes Tax ID: " + taxID,
                            new Font("Arial", 6, FontStyle.Regular, GraphicsUnit.Point), Brushes.Black,
                            400F, 176.0F, center);
                    }
				}
                #endregion
            }
			#endregion

			#region "Printing address"
			prnFont = new Font(FontFamily.GenericSansSerif, 10);

			height = 0f;

			// Address, invoice details, header text and diagnoses appear only on the first page;
			// continuation pages take the else branch, which resumes the transaction table near
			// the top.
			if(Print_page == 0)		// print address
			{
                // Reading the billing info is recorded in the audit log as a view action before
                // anything is drawn.
                AuditLog_RecordAction.AddWrapper action = null;
				String address = billPage.patient.getBillingInfo(ref action);
                AuditLog_RecordAction.convertAndAdd2(action, NORMETOAdmin.DataActionType.ACTION_VIEW, "Printing", "to page");
				// The running height starts below the address block: an address measuring 45 units
				// gives 220 + 45 = 265.
				height = 220.0f+g.MeasureString(address, prnFont).Height;

                float locationAddressX = 520.0f;
                float otherX = 70.0f;
                // paddr_left swaps the two blocks: address on the left at 90 and details on the
                // right at 520, instead of address at 520 and details at 70.
                if (inv_view.paddr_left)
                {
                    locationAddressX = 90.0f;
                    otherX = 520.0f;
                }
                // SelectedItem is cast to Invoice, so an invoice must be selected in CboInvoices
                // when printing.
                string d = NORMETOAdmin.displayDate(((Invoice)billPage.CboInvoices.SelectedItem).date);
                // Only the date label differs between a quote and an invoice; the address and
                // invoice label are drawn the same way.
                if (!billPage.quote)
                {
                    g.DrawString("Date of Service: " + d, prnFont, Brushes.Black, locationAddressX - 10.0f, 180.0f);
                    g.DrawString(address, prnFont, Brushes.Black, locationAddressX, 212.0f);
                    g.DrawString("Invoice:", prnFont, Brushes.Black, otherX, 176.0f);
                }
                else
                {
                    g.DrawString("Date of Quote: " + d, prnFont, Brushes.Black, locationAddressX - 10.0f, 180.0f);
                    g.DrawString(address, prnFont, Brushes.Black, locationAddressX, 212.0f);
                    g.DrawString("Invoice:", prnFont, Brushes.Black, otherX, 176.0f);
                }
                // Values are drawn 70 units right of their labels on the 176, 196 and 216 lines.
                g.DrawString(billPage.TextBox2.Text, prnFont, Brushes.Black, otherX + 70.0f, 176.0f);
                g.DrawString("Patient:", prnFont, Brushes.Black, otherX, 196.0f);
                g.DrawString(billPage.TxtNewInvPatient.Text, prnFont, Brushes.Black, otherX + 70.0f, 196.0f);
				g.DrawString("Provider:",prnFont,Brushes.Black,otherX,216.0f);
				g.DrawString(billPage.CboOldInvProvider.Text,prnFont,Brushes.Black,otherX+70.0f,216.0f);
				#endregion

                #region "Printing Header"
                if (height < 240.0f) // determine height of all address fields if less than printing of header position
                {
                    height = 240.0f; // set printing to header position, otherwise... Header Region is printed after the Address fields
                }

                // Optional header text from the view is wrapped at 600 units wide, starting at the
                // current height.
                if (!String.Equals(inv_view.header, ""))
                {

                    // fonts[3] replaces the default only when the view defines it; the text is
                    // drawn bold, but the height advance is measured with the regular font.
                    if (inv_view.fonts != null && inv_view.fonts[3] != null)
                    {
                        prnFont = inv_view.fonts[3];
                    }
                    g.DrawString(inv_view.header, new Font(prnFont, FontStyle.Bold), Brushes.Black, new RectangleF(100.0f, height, 600.0f, 800.0f));
                    height += (g.MeasureString(inv_view.header, prnFont, 600).Height + 10.0f);

                    // Header text that pushes past 1000 ends the page at once. Setting Print_page
                    // to 1 sends the next page to the continuation branch, which skips diagnoses,
                    // starts the table at y 160 and uses 1 as printBillCodes' starting row offset.
                    if (height > 1000.0f)
                    {
                        e.HasMorePages = true;
                        Print_page = 1;
                        return;
                    }
                }
                #endregion

			    #region Notes

                // When diagnoses are hidden, a fixed 100-unit gap takes the table's place;
                // otherwise the view's diagOffset is added before the table is drawn.
                if (!billPage.ChkHideDiag.Checked)
                {
                    height += inv_view.diagOffset;
                    height += printDiagCodes(g, (int)height);
                }
                else
                {
                    height += 100;
                }

                // Any overflow flag set so far stops the page here, so later sections start on the
                // next page.
                if (e.HasMorePages) return;

                #endregion

                #region "Print Transactions"
                // printBillCodes returns the space it used, measured from its start plus a 20-unit
                // margin, so adding it puts height below the table and balances.
                height += printBillCodes(e, g, (int)height);
                if (e.HasMorePages) return;
			    #endregion
            }
            else
            {
                // Continuation pages have no address block; the table resumes at y 160 from the
                // row offset held in Print_page.
                height = 160.0f + printBillCodes(e, g, 160);
                if (e.HasMorePages) return;
            }

			#region "Print footer"
            // The footer is built from the same value set the designer layout uses, and fetching
            // it is logged as a view action.
            AuditLog_RecordAction.AddWrapper logWrapper = null;
            string[][][] v = billPage.getVals(inv_view, out logWrapper);
            AuditLog_RecordAction.convertAndAdd(logWrapper, NORMETOAdmin.DataActionType.ACTION_VIEW);

			String footer = billPage.getFooter(inv_view, v);
			// An empty footer skips printFooter entirely, so footer_line is not advanced.
			if(!footer.Equals(""))
				printFooter(footer, height, e, g);
            
			#endregion

            #region "Reset preview"
			// Reached only when the table did not overflow; an early return above leaves preview
			// set for the next page.
			if(billPage.preview)
				billPage.preview = false;
			#endregion
		}
		#endregion

		#region "Print Invoice3"
        /// <summary>
        /// Overload that passes a null Graphics to the three-argument form.
        /// </summary>
        public void print_Invoice3(Object sender, PrintPageEventArgs e)
        {
            print_Invoice3(sender, e, null);
        }

        /// <summary>
        /// Draws the designer layout held in billPage.all. The first page places every field, the
        /// logo, the diagnoses and the start of the transaction list at designer positions scaled
        /// by IHscale. Later pages draw only transactions plus a summary line. Print_page carries
        /// the print_Trans2 result between pages, and -1 means no rows remain.
        /// </summary>
        public void print_Invoice3(Object sender, PrintPageEventArgs e, Graphics g)
        {
            if (billPage == null) return;

            Invoice_View inv_view = admin.getInvoiceView(billPage.getOldLocationID());
	
			if(Print_page == 0)		// if first page, print the data fileds too
			{
                AuditLog_RecordAction.AddWrapper logWrapper = null;
                string[][][] v = billPage.getVals(inv_view, out logWrapper);
                AuditLog_RecordAction.convertAndAdd(logWrapper,NORMETOAdmin.DataActionType.ACTION_VIEW);
				// Field values go through setPortalAccess with the view's accessWebsite flag
				// before the layout draws them.
				billPage.all.print(g,billPage.setPortalAccess(v, inv_view.accessWebsite, false));
				
				if(billPage.all.getShowLogo()==true)
				{
					byte[] logo_bytes = admin.getCompLogo(inv_view.locid);
					billPage.all.printLogo(g,logo_bytes);
				}

				// Designer coordinates are divided by IHscale to get print units; the transaction
				// table starts at the designer's TransY unless the diagnoses reach lower.
				int bottom = (int)(billPage.all.getTransY()/Utilities.IHscale);
				#region "Print Diagnosis"
				if(billPage.all.getDiagHidden()==false)
				{
					int height = printStatic.printDiagCodes2(g, billPage.getDiagsStr(), (int)(billPage.all.getDiagX()/Utilities.IHscale), (int)(billPage.all.getDiagY()/Utilities.IHscale), new Font(FontFamily.GenericSansSerif, 8f));
					bottom = (int)(billPage.all.getTransY()/Utilities.IHscale);
					// If the diagnosis list ends below TransY, the table is pushed to 3 units
					// under it: diagY 300 with height 120 and TransY 400 gives bottom 423.
					if((int)(billPage.all.getDiagY()/Utilities.IHscale) + height + 3 > bottom)
						bottom = (int)(billPage.all.getDiagY()/Utilities.IHscale) + height + 3;
				}
                #endregion
                #region "Print Transactions"
                // The first page starts at row 0, and the table height passed is the designer's
                // transaction height divided by 0.6; the returned value becomes the stored
                // progress.
                int Print_page2 = printStatic.print_Trans2(g, billPage.all.getCols(), billPage.all.getWidths(Utilities.IHscale), billPage.all.getColOrder(), billPage.trans, (int)(billPage.all.getTransX() / Utilities.IHscale), (int)(bottom), billPage.all.getTransFont(Utilities.IHscale), (int)(billPage.all.getTransHeight() / 0.6f), 0, billPage.all.getPrintPrevBal());
                Print_page = Print_page2;
				if(Print_page != -1) // if there are more pages to print
				{
					e.HasMorePages = true;
					// A return of 0 with rows remaining would re-enter the first-page branch on
					// the next page; forcing 1 sends it to the continuation branch instead.
					if(Print_page == 0) Print_page = 1; // move to second page
				}
                else
                {
                    // When every row fits, preview is cleared and the counter goes back to 0, so
                    // the next job starts on the first-page branch.
                    if (billPage.preview) billPage.preview = false;
                    Print_page = 0;
                }
                #endregion
            }
			else	// print transaction field info on second page
			{	
				// prev_count is the row this page resumes from; it is passed to print_Trans2 as
				// the start and shown as the first number of the range.
				int prev_count = Print_page;
                // Continuation pages use a fixed top of 120 and a table height of 1040 instead of
                // designer positions.
                Print_page = printStatic.print_Trans2(g, billPage.all.getCols(), billPage.all.getWidths(Utilities.IHscale), billPage.all.getColOrder(), billPage.trans, (int)(billPage.all.getTransX() / Utilities.IHscale), (int)(120), billPage.all.getTransFont(Utilities.IHscale), 1040, prev_count, billPage.all.getPrintPrevBal());
				// The shown last row is one less than the next start; when print_Trans2 returns
				// -1, the result is negative and the total count is shown instead. Resuming at 30
				// with 55 returned prints "[30 - 54]"; with -1 and 70 transactions it prints "[30
				// - 70]".
				int post_count = Print_page-1;
				if(post_count < 0) post_count = billPage.trans.Length;
				
                AuditLog_RecordAction.AddWrapper logWrapper = null;
                String pat_name = billPage.patient.getName(ref logWrapper);
                AuditLog_RecordAction.convertAndAdd2(logWrapper, NORMETOAdmin.DataActionType.ACTION_VIEW, "Printing","to page");
				// The patient name read is logged, and the summary line with the row range is
				// drawn at y 1050.
				g.DrawString("Patient :"+pat_name+"                                                                      Total Tranactions: "+billPage.trans.Length+" on this page ["+prev_count+" - "+post_count+"]" ,new Font(FontFamily.GenericSansSerif, 10f),Brushes.Black, 30, 1050);
				
				// The header is redrawn without a logo on continuation pages.
				CNIPrinter.printHeader(g, inv_view,null);
				if(Print_page != -1)
					e.HasMorePages = true;
				else
					Print_page = 0;
			}
		}
		#endregion

		#region "Print Notes/Disgnosis (Invoice2)"
		/// <summary>
		/// Draws ListView1's diagnoses (code in sub-item 0, description in sub-item 1) as a
		/// bordered table starting at initial_height. It returns the vertical space to reserve: 0
		/// when empty, a single column for up to four codes, and two side-by-side columns for five
		/// or more. It never checks the page bottom or sets HasMorePages.
		/// </summary>
		private float printDiagCodes(Graphics g, int initial_height)
        {
            #region Variables
            int size = billPage.ListView1.Items.Count;
            // Rows use a shrunken copy of the list's font, while headings use a bold 10-point
            // serif font.
            Font small = billPage.shrinkFont(billPage.ListView1.Font);
            StringFormat sf = new StringFormat();
            // Ellipsis trimming keeps long descriptions inside their 13-unit-high cells.
            sf.Trimming = StringTrimming.EllipsisCharacter;
            #endregion

            #region "empty"
            if (size == 00)
            {
                return 0;
            }
            #endregion
            #region "many diag codes"
            else if (size > 4)
            {
                // Five or more codes are paired into rows, item i on the left and item i+1 on the
                // right, across a 660-wide table from x 80 to 740.
                g.FillRectangle(Brushes.Gainsboro, 80, initial_height - 2, 660, 20);

                g.DrawString("Diagnosis", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, 83, initial_height);
                g.DrawString("Description", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, 163, initial_height);

                g.DrawString("Diagnosis", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, 413, initial_height);
                g.DrawString("Description", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, 493, initial_height);

                // Stepping by 2 puts two items in each row at initial_height + 18 + (i/2)*15, so
                // items 4 and 5 share the third row at offset 48.
                for (int size_count = 0; size_count < size; size_count += 2)
                {

                    ListViewItem lvi = billPage.ListView1.Items[size_count];
                    int u = initial_height + 18 + (size_count / 2) * 15;
                    g.DrawString(lvi.SubItems[0].Text, small, Brushes.Black, new RectangleF(83.0f, u + 2, 77.0f, 13.0f), sf);
                    g.DrawRectangle(Pens.Gainsboro, new Rectangle(80, u, 80, 15));
                    g.DrawString(lvi.SubItems[1].Text, small, Brushes.Black, new RectangleF(163.0f, u + 2, 247.0f, 13.0f), sf);
                    g.DrawRectangle(Pens.Gainsboro, new Rectangle(160, u, 250, 15));

                    g.DrawRectangle(Pens.Gainsboro, new Rectangle(410, u, 80, 15));
                    g.DrawRectangle(Pens.Gainsboro, new Rectangle(490, u, 250, 15));
                    // With an odd count the last row's right half stays empty, though its cell
                    // borders were already drawn.
                    if (size_count + 1 < size)
                    {
                        lvi = billPage.ListView1.Items[size_count + 1];
                        g.DrawString(lvi.SubItems[0].Text, small, Brushes.Black, new RectangleF(413.0f, u + 2, 77.0f, 13.0f), sf);
                        g.DrawString(lvi.SubItems[1].Text, small, Brushes.Black, new RectangleF(493.0f, u + 2, 247.0f, 13.0f), sf);
                    }
                }

                g.DrawRectangle(Pens.Black, new Rectangle(80, initial_height - 2, 660, 20));
                // The outer border height is 36 + ((size-1)/2)*15; for example, 7 codes give 36 +
                // 45 = 81 around four rows.
                g.DrawRectangle(Pens.Black, new Rectangle(80, initial_height - 2, 660, 36 + (size - 1) / 2 * 15));

                // The reserved space is (size/2)*15 + 55, so 7 codes give 45 + 55 = 100, the same
                // as 6 codes.
                return ((size / 2) * 15) + 55;
            }
            #endregion
            #region "few diag codes"
            else
            {
                // Up to four codes go in a single 330-wide table between x 250 and 580.
                g.FillRectangle(Brushes.Gainsboro, 250, initial_height - 2, 330, 20);

                g.DrawString("Diagnosis", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, 253, initial_height);
                g.DrawString("Description", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, 333, initial_height);

                for (int size_count = 0; size_count < size; size_count++)
                {
                    ListViewItem lvi = billPage.ListView1.Items[size_count];
                    // Each item gets its own 15-unit row, starting 18 below the heading.
                    int t = initial_height + 18 + size_count * 15;
                    g.DrawString(lvi.SubItems[0].Text, small, Brushes.Black, new RectangleF(253, t + 2, 77, 13), sf);
                    g.DrawRectangle(Pens.Gainsboro, new Rectangle(250, t, 80, 15));
                    g.DrawString(lvi.SubItems[1].Text, small, Brushes.Black, new RectangleF(333.0f, t + 2, 247, 13), sf);
                    g.DrawRectangle(Pens.Gainsboro, new Rectangle(250, t, 330, 15));
                }

                g.DrawRectangle(Pens.Black, new Rectangle(250, initial_height - 2, 330, 20));
                // The border height is 21 + 15*size; 3 codes give 66, and the method returns 3*15
                // + 55 = 100.
                g.DrawRectangle(Pens.Black, new Rectangle(250, initial_height - 2, 330, 21 + 15 * size));

                return ((size) * 15) + 55;
            }

            #endregion
        }
        #endregion

        #region "Print Transactions (Invoice2)"
        /// <summary>
        /// Draws ListView2's transactions from height_dg down, followed by the balance block, in
        /// column or row view. Drawing starts at row Print_page. On overflow it stores the resume
        /// row in Print_page, sets HasMorePages and returns early; on completion it resets
        /// Print_page to 0. The result is the last drawn height plus 20, minus height_dg.
        /// </summary>
        private float printBillCodes(PrintPageEventArgs e, Graphics g, int height_dg)
        {
            #region "Vars"
            int size = billPage.ListView2.Items.Count;
            Font small = billPage.shrinkFont(billPage.ListView2.Font);
            // This bold font is used for the column headings and the Overall Balance lines.
            Font normal = new Font(FontFamily.GenericSerif, 10, FontStyle.Bold);
            StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.EllipsisCharacter;

            int height = 0;
            #endregion

            // An empty list prints neither a table nor a balance block.
            if (size == 0)
            {
                return 0.0f;
            }
            else
            {
                bool insurance = false;
                long balance = 0;
                long discount = 0;

                // Totals come from every non-red row, whatever page is being printed: amount from
                // sub-item 5, discount from sub-item 8, and the insurance flag from sub-item 4;
                // the last two count only for rows with all 11 sub-items.
                for (int list_index = 0; list_index < size; list_index++)
                {
                    ListViewItem lvi = billPage.ListView2.Items[list_index];

                    if (!lvi.ForeColor.Equals(Color.Red))
                    {
                        String money = lvi.SubItems[5].Text;
                        // Amount text ending in a space or "]" is left out of the balance.
                        if (!money.EndsWith(" ") && !money.EndsWith("]"))
                            balance += NORMETOAdmin.getMoneyValue(money);
                        if (lvi.SubItems.Count == 11)
                        {
                            if (!String.Equals(lvi.SubItems[8].Text, "0.00"))
                            {
                                discount += NORMETOAdmin.getMoneyValue(lvi.SubItems[8].Text);
                            }
                            if (!String.Equals(lvi.SubItems[4].Text, ""))
                            {
                                insurance = true;
                            }
                        }
                    }
                }

                #region "Column Mode"

                // Column view adapts its columns to the totals, while row view below uses one
                // fixed layout; if neither radio button is checked, nothing is drawn and height
                // stays 0.
                if (billPage.RdoViewColumn.Checked)
                {
                    // Each entry is the width of the ListView2 sub-item at that index, and a zero
                    // width hides it. All three layouts sum to 650, so the table spans x 80 to
                    // 730.
                    int[] cols = { 100, 100, 320, 0, 0, 130, 0, 0, 0, 0, 0 };
                    // The discount layout takes priority over insurance; it adds sub-items 4, 8, 9
                    // and 10, while the insurance layout adds 4, 9 and 10.
                    if (discount != 0)
                    {
                        int[] cols1 = { 70, 70, 200, 0, 80, 50, 0, 0, 50, 65, 65 };
                        cols = cols1;
                    }
                    else if (insurance)
                    {
                        int[] cols1 = { 70, 70, 200, 0, 80, 80, 0, 0, 0, 75, 75 };
                        cols = cols1;
                    }

                    int left = 80;
                    int rowStartX = left;

                    #region "print transaction header,extent of transaction text etc."

                    // height_bc counts rows actually drawn on this page and sets each row's y, so
                    // skipped rows leave no gap.
                    int height_bc = 0;

                    height = height_dg;

                    // p counts from the resume offset, so the item printed is p + Print_page.
                    for (int p = 0; p + Print_page < size; p++)
                    {

                        #region "Table header row"
                        // Headings are drawn once per page on the loop's first pass; if the loop
                        // does not run (Print_page at or past size), no headings appear.
                        if (p == 0)
                        {
                            // Right-aligned headings are placed at their column's right edge after
                            // adding its width, e.g. "Amount" in the default layout lands at 83 +
                            // 100 + 100 + 320 + 130 = 733.
                            rowStartX += 3;
                            g.DrawString("Bill Code", normal, Brushes.Black, rowStartX + 3, height_dg + 2);
                            rowStartX += cols[0];
                            g.DrawString("Proc Code", normal, Brushes.Black, rowStartX, height_dg + 2);
                            rowStartX += cols[1];
                            g.DrawString("Description", normal, Brushes.Black, rowStartX, height_dg + 2);
                            rowStartX += cols[2];
                            rowStartX += cols[3];
                            if (cols[4] > 0)
                            {
                                g.DrawString("Insurance", normal, Brushes.Black, rowStartX, height_dg + 2);
                            }
                            rowStartX += cols[4];
                            rowStartX += cols[5];
                            sf.Alignment = StringAlignment.Far;
                            g.DrawString("Amount", normal, Brushes.Black, rowStartX, height_dg + 2, sf);
                            rowStartX += cols[6];
                            rowStartX += cols[7];
                            rowStartX += cols[8];
                            if (cols[8] > 0)
                            {
                                g.DrawString("Disc", normal, Brushes.Black, rowStartX, height_dg + 2, sf);
                            }
                            rowStartX += cols[9];
                            if (cols[9] > 0)
                            {
                                g.DrawString("Insur", normal, Brushes.Black, rowStartX, height_dg + 2, sf);
                            }
                            rowStartX += cols[10];
                            if (cols[10] > 0)
                            {
                                g.DrawString("Patient", normal, Brushes.Black, rowStartX, height_dg + 2, sf);
                            }
                            sf.Alignment = StringAlignment.Near;
                        }
                        #endregion

                        // A row's top is 20 below the heading plus 15 per drawn row, so the third
                        // drawn row sits at height_dg + 50.
                        height = height_dg + 20 + height_bc * 15;

                        // A row starting below 1000 is not drawn; Print_page advances by p so the
                        // next page resumes exactly at this row.
                        if (height > 1000)
                        {
                            Print_page += p;
                            e.HasMorePages = true;
                            return height + 20 - height_dg;
                        }

                        rowStartX = left;
                        ListViewItem lvi = billPage.ListView2.Items[p + Print_page];
                        // Column view prints only non-red rows with all 11 sub-items; other rows
                        // are skipped without using space.
                        if (lvi.SubItems.Count == 11 && !lvi.ForeColor.Equals(Color.Red))
                        {
                            for (int j = 0; j < cols.Length; j++)
                            {
                                if (cols[j] != 0)
                                {
                                    #region "print table transactions"

                                    // Each visible cell draws its left and right borders; with 11
                                    // entries, indices 5 and up (amount, discount and the split
                                    // balances) are right-aligned.
                                    g.DrawLine(Pens.Black, rowStartX, height, rowStartX, height + 15);
                                    int newRowStartX = rowStartX + cols[j];
                                    g.DrawLine(Pens.Black, newRowStartX, height, newRowStartX, height + 15);

                                    //for text alignment
                                    if (cols.Length - 7 < j) sf.Alignment = StringAlignment.Far;
                                    else sf.Alignment = StringAlignment.Near;

                                    // print text in Column
                                    string lvistr = lvi.SubItems[j].Text;
                                    // With hideFrameUPC set, text from the character before "UPC:"
                                    // onward is dropped, e.g. "Frame X UPC:123" prints "Frame X";
                                    // a "UPC:" at index 0 is kept.
                                    if (billPage.c.hideFrameUPC == true && lvistr != null && lvistr.IndexOf("UPC:") > 0)
                                    {
                                        lvistr = lvistr.Substring(0, lvistr.IndexOf("UPC:") - 1);
                                    }
                                    g.DrawString(lvistr, small, Brushes.Black, new RectangleF(rowStartX + 3, height + 2, cols[j] - 3, 13), sf);

                                    rowStartX += cols[j];
                                    #endregion
                                }
                            }
                            // Counting only drawn rows keeps skipped rows from leaving blank
                            // lines.
                            height_bc++;
                        }
                    }
                    #endregion
                    // If the last row's top is below 950 there is no room for the balances.
                    // Setting Print_page to size makes the next page draw no rows, only the
                    // balance block.
                    if (height > 950)
                    {
                        Print_page = size;
                        e.HasMorePages = true;
                        return height + 20 - height_dg;
                    }
                    // A rule 20 below the last row's top separates the table from the balance
                    // block.
                    height += 20;
                    g.DrawLine(Pens.Black, left, height, 740, height);

                    height += 5;

                    g.DrawString("Balance", new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold), Brushes.Black, left + 30, height);

                    int k = left;
                    sf.Alignment = StringAlignment.Far;
                    // A fixed-position summary is used when the layout has no split balance
                    // columns (cols[9] is 0) and an overall balance differs from this invoice's;
                    // otherwise the values are aligned under their columns.
                    if (cols[9] == 0 && (!String.Equals(billPage.TxtOverallPatBalance.Text, billPage.TxtOldPatBalance.Text) || !String.Equals(billPage.TxtOldInsBalance.Text, billPage.TxtOverallInsBalance.Text)))
                    {
                        g.DrawString("Invoice Balance:", small, Brushes.Black, left + 200f, height, sf);
                        if (insurance)
                        {
                            g.DrawString("Insurance: " + billPage.TxtOldInsBalance.Text, small, Brushes.Black, 400f, height, sf);
                        }
                        g.DrawString("Patient: " + billPage.TxtOldPatBalance.Text, small, Brushes.Black, 600f, height, sf);
                        height += 15;
                        g.DrawString("Previous Balance:", small, Brushes.Black, left + 200f, height, sf);
                        g.DrawString("Overall Balance:", normal, Brushes.Black, left + 200f, height + 15, sf);
                        if (insurance)
                        {
                            // The previous balance is shown as the overall balance minus this
                            // invoice's, e.g. 150.00 overall and 40.00 on the invoice prints
                            // $110.00.
                            g.DrawString("$" + NORMETOAdmin.displayMoney(
                                NORMETOAdmin.getMoneyValue(billPage.TxtOverallInsBalance.Text) - NORMETOAdmin.getMoneyValue(billPage.TxtOldInsBalance.Text)),
                                small, Brushes.Black, 400f, height, sf);
                            g.DrawString(billPage.TxtOverallInsBalance.Text, normal, Brushes.Black, 400f, height + 15, sf);
                        }
                        g.DrawString("$" + NORMETOAdmin.displayMoney(
                            NORMETOAdmin.getMoneyValue(billPage.TxtOverallPatBalance.Text) - NORMETOAdmin.getMoneyValue(billPage.TxtOldPatBalance.Text)),
                            small, Brushes.Black, 600f, height, sf);
                        g.DrawString(billPage.TxtOverallPatBalance.Text, normal, Brushes.Black, 600f, height + 15, sf);
                        height += 30;
                    }
                    else
                    {
                        // k walks the right edges of the visible columns, so each value is
                        // right-aligned under its own column: the label under the description,
                        // then balance, discount, insurance and patient.
                        for (int j = 0; j < cols.Length; j++)
                        {
                            if (cols[j] != 0)
                            {
                                k += cols[j];
                                switch (j)
                                {
                                    case 2:
                                        g.DrawString("Invoice Balance:", small, Brushes.Black, k, height, sf);
                                        break;
                                    case 5:
                                        g.DrawString("$" + NORMETOAdmin.displayMoney(balance), small, Brushes.Black, k, height, sf);
                                        break;
                                    case 8:
                                        g.DrawString("$" + NORMETOAdmin.displayMoney(discount), small, Brushes.Black, k, height, sf);
                                        break;
                                    case 9:
                                        g.DrawString(billPage.TxtOldInsBalance.Text, small, Brushes.Black, k, height, sf);
                                        break;
                                    case 10:
                                        g.DrawString(billPage.TxtOldPatBalance.Text, small, Brushes.Black, k, height, sf);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        k = left;
                        height += 20;
                        // Previous and overall lines are added only for a non-quote (a null
                        // current_Invoice counts as one) when either overall balance differs from
                        // the invoice's.
                        if ((billPage.current_Invoice == null || !billPage.current_Invoice.isQuote) && (!String.Equals(billPage.TxtOverallPatBalance.Text, billPage.TxtOldPatBalance.Text) || !String.Equals(billPage.TxtOldInsBalance.Text, billPage.TxtOverallInsBalance.Text)))
                        {
                            for (int j = 0; j < cols.Length; j++)
                            {
                                // Adding before the zero check changes nothing, since a zero width
                                // leaves k where it was.
                                k += cols[j];
                                if (cols[j] != 0)
                                {
                                    if (j == 2)
                                    {
                                        g.DrawString("Previous Balance:", small, Brushes.Black, k, height, sf);
                                        g.DrawString("Overall Balance:", normal, Brushes.Black, k, height + 15, sf);
                                    }
                                    else if (j == 9)
                                    {
                                        g.DrawString("$" + NORMETOAdmin.displayMoney(
                                            NORMETOAdmin.getMoneyValue(billPage.TxtOverallInsBalance.Text) - NORMETOAdmin.getMoneyValue(billPage.TxtOldInsBalance.Text)),
                                            small, Brushes.Black, k, height, sf);
                                        g.DrawString(billPage.TxtOverallInsBalance.Text, normal, Brushes.Black, k, height + 15, sf);
                                    }
                                    else if (j == 10)
                                    {
                                        g.DrawString("$" + NORMETOAdmin.displayMoney(
                                            NORMETOAdmin.getMoneyValue(billPage.TxtOverallPatBalance.Text) - NORMETOAdmin.getMoneyValue(billPage.TxtOldPatBalance.Text)),
                                            small, Brushes.Black, k, height, sf);
                                        g.DrawString(billPage.TxtOverallPatBalance.Text, normal, Brushes.Black, k, height + 15, sf);
                                    }
                                }
                            }
                            height += 30;
                        }
                    }
                    g.DrawLine(Pens.Black, left, height, 740, height);
                }

                #endregion
                #region "Row View"
                else if (billPage.RdoViewRow.Checked)
                {
                    // Row view uses fixed widths for sub-items 0–5 that sum to 660, matching the
                    // shaded heading band from x 80 to 740; sub-item 3 gets zero width.
                    int[] cols = { 80, 80, 240, 0, 180, 80 };

                    int left = 80;
                    int top = left;
                    top += 3;
                    g.FillRectangle(Brushes.Gainsboro, left, height_dg, 660, 20);
                    g.DrawString("Bill Code", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, top + 3, height_dg + 2);
                    top += cols[0];
                    g.DrawString("Proc Code", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, top, height_dg + 2);
                    top += cols[1];
                    g.DrawString("Description", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, top, height_dg + 2);
                    top += cols[2];
                    top += cols[3];
                    g.DrawString("Insurance", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, top, height_dg + 2);
                    top += cols[4];
                    g.DrawString("Amount", new Font(FontFamily.GenericSerif, 10, FontStyle.Bold), Brushes.Black, top, height_dg + 2);
                    top += cols[5];

                    height = height_dg;
                    int height_bc = 0;

                    #region "print transaction items"
                    // Rows are read by p + Print_page; unlike column view the sub-item count is
                    // not checked, so every non-red row needs at least six sub-items.
                    for (int p = 0; p + Print_page < size; p++)
                    {
                        height = height_dg + 20 + height_bc * 15;
                        // The counter is bumped before the red-row check and undone for red rows,
                        // so only drawn rows push the next one down.
                        height_bc++;

                        // Same page break as column view: the next page resumes at this row.
                        if (height > 1000)
                        {
                            Print_page += p;
                            e.HasMorePages = true;
                            return height + 20 - height_dg;
                        }
                        top = left;
                        ListViewItem lvi = billPage.ListView2.Items[p + Print_page];

                        if (lvi.ForeColor.Equals(Color.Red))
                        {
                            height_bc--;
                            continue;
                        }
                        for (int j = 0; j < cols.Length; j++)
                        {
                            g.DrawRectangle(Pens.Gainsboro, new Rectangle(top, height, cols[j], 15));
                            // Only the last column (amount) is right-aligned; alignment is reset
                            // right after it so the next row starts left-aligned, and top is not
                            // advanced past that column.
                            if (cols.Length - 1 == j)
                            {
                                sf.Alignment = StringAlignment.Far;
                            }
                            string lvistr = lvi.SubItems[j].Text;
                            if (billPage.c.hideFrameUPC == true && lvistr.IndexOf("UPC:") > 0)
                            {
                                lvistr = lvistr.Substring(0, lvistr.IndexOf("UPC:") - 1);
                            }
                            g.DrawString(lvistr, small, Brushes.Black, new RectangleF(top + 3, height + 2, cols[j] - 3, 13), sf);
                            if (cols.Length - 1 == j)
                            {
                                sf.Alignment = StringAlignment.Near;
                            }
                            else
                            {
                                top += cols[j];
                            }
                        }
                    }
                    #endregion

                    // Here the 20-unit gap is added before the room check, whereas column view
                    // checks first and adds it after.
                    height += 20;

                    // Past 950 the balances move to the next page, which draws no rows because
                    // Print_page equals size.
                    if (height > 950)
                    {
                        Print_page = size;
                        e.HasMorePages = true;
                        return height + 20 - height_dg;
                    }

                    g.DrawLine(Pens.Black, left, height, 740, height);

                    height += 5;

                    g.DrawString("Balance", new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold), Brushes.Black, left + 30, height);

                    sf.Alignment = StringAlignment.Far;
                    // Invoice balances are always shown in row view, with the insurance figure
                    // only when some row has insurance.
                    g.DrawString("Invoice Balance:", small, Brushes.Black, left + 200, height, sf);
                    if (insurance)
                    {
                        g.DrawString("Insurance: " + billPage.TxtOldInsBalance.Text, small, Brushes.Black, 400f, height, sf);
                    }
                    g.DrawString("Patient: " + billPage.TxtOldPatBalance.Text, small, Brushes.Black, 600f, height, sf);

                    height += 20;

                    if ((billPage.current_Invoice == null || !billPage.current_Invoice.isQuote) && (!String.Equals(billPage.TxtOverallPatBalance.Text, billPage.TxtOldPatBalance.Text) || !String.Equals(billPage.TxtOldInsBalance.Text, billPage.TxtOverallInsBalance.Text)))
                    {
                        g.DrawString("Previous Balance:", small, Brushes.Black, left + 200f, height, sf);
                        g.DrawString("Overall Balance:", normal, Brushes.Black, left + 200f, height + 15, sf);
                        if (insurance)
                        {
                            g.DrawString("$" + NORMETOAdmin.displayMoney(
                                NORMETOAdmin.getMoneyValue(billPage.TxtOverallInsBalance.Text) - NORMETOAdmin.getMoneyValue(billPage.TxtOldInsBalance.Text)),
                                small, Brushes.Black, 400f, height, sf);
                            g.DrawString(billPage.TxtOverallInsBalance.Text, normal, Brushes.Black, 400f, height + 15, sf);
                        }
                        g.DrawString("$" + NORMETOAdmin.displayMoney(
                            NORMETOAdmin.getMoneyValue(billPage.TxtOverallPatBalance.Text) - NORMETOAdmin.getMoneyValue(billPage.TxtOldPatBalance.Text)),
                            small, Brushes.Black, 600f, height, sf);
                        g.DrawString(billPage.TxtOverallPatBalance.Text, normal, Brushes.Black, 600f, height + 15, sf);
                        height += 30;
                    }
                    g.DrawLine(Pens.Black, left, height, 740f, height);
                }
                #endregion
                // Reaching here means the table and balances are complete, so the offset is
                // cleared for the next page or job.
                Print_page = 0;
                // For example, starting at height_dg 400 and ending at 700 returns 320.
                return height + 20 - height_dg;
            }
        }
        #endregion

        #region "Print Footer (Invoice2)"
        /// <summary>
        /// Draws the footer below height, inside a 600-wide box that ends 50 units above the page
        /// bounds. If the footer already began on an earlier page (footer_line &gt; 0) or would not
        /// fit, it is printed in slices of whole text lines. billPage.footer_line records the next
        /// line to print.
        /// </summary>
        private void printFooter(String footer, float height, PrintPageEventArgs e, Graphics g)
        {
            int ph = e.PageSettings.Bounds.Height - 50; // total page height
            Font prnFont = new Font(FontFamily.GenericSansSerif, 7f);

            // Footer font comes from the view for getLocationID, and fonts[2] replaces the 7-point
            // default when it is defined.
            Invoice_View inv_view = admin.getInvoiceView(billPage.getLocationID());
            if (inv_view.fonts != null && inv_view.fonts[2] != null) // if custom invoice and custom footer font, change here.
            {
                prnFont = inv_view.fonts[2];
            }

            // Measured at 600 wide, the same width as the drawing rectangle.
            float lh = g.MeasureString(footer, prnFont, new SizeF(600.0f, 800.0f)).Height;
            if (billPage.footer_line > 0 ||
                height + lh > ph)
            {
                // Lines that fit are estimated at 12.22 units each, e.g. ph 1050 and height 805
                // give 245 / 12.22 = 20 lines.
                int hi = (int)((ph - height) / 12.22);
                String line = "";
                // The TextBox is used only to split the footer; its Lines property breaks the text
                // at line breaks, not at wrap points.
                TextBox tb = new TextBox();
                tb.Width = 600;
                tb.Text = footer;
                String[] lines = tb.Lines;
                // The slice runs from footer_line for up to hi lines and stops at the last line.
                for (int i = billPage.footer_line; i < billPage.footer_line + hi && i < lines.Length; i++)
                {
                    line = line + lines[i] + "\r\n";
                }
                g.DrawString(line, prnFont, Brushes.Black,
                    new RectangleF(100.0f, height, 600.0f, ph - height));
                // footer_line advances by hi even when fewer lines were left.
                billPage.footer_line += hi;
                if (billPage.footer_line < lines.Length)
                {
                    // A nonzero Print_page sends the next page to print_Invoice's continuation
                    // branch; starting printBillCodes at row 100000 means no rows are drawn unless
                    // the list is longer than that.
                    Print_page = 100000;
                    e.HasMorePages = true;
                }
            }
            else
            {
                // A footer that fits and has not been split before is drawn whole.
                g.DrawString(footer, prnFont, Brushes.Black,
                    new RectangleF(100.0f, height, 600.0f, ph - height));
            }
        }

        #endregion
		#region setLandscape
		/// <summary>
		/// Landscape is turned on when more than one copy goes on a sheet, and the same value is
		/// written to the class field, this page's settings and the printer's default page
		/// settings.
		/// </summary>
		protected override void setLandscape(PrintPageEventArgs e)
		{
            this.landscape = e.PageSettings.Landscape = e.PageSettings.PrinterSettings.DefaultPageSettings.Landscape = (copiesPerSheet > 1 ? true : false);
		}
		#endregion

	}

}
