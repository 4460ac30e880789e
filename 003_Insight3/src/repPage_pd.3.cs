/*
 * Lists past-due accounts, lets the user trim that list, and prints balance statements for one
 * account or for every listed account. Printing works through static fields (print_acctid,
 * print_type, iv, notes, c, page, al_num) that are set before printStart is called. They are then
 * read by the PrintPage handlers printPat and printPatCustom. Each handler draws one page and
 * keeps page and al_num across calls until the document ends, then resets both to 0. run starts a
 * BackgroundWorker (doWork, workCompleted, progChanged) and hides the list while it works.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.printing;
using Callaren;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace Insight3{
public partial class repPage_pd: System.Windows.Forms.Form
	{
		#region printartionalization code here
		
		/// <summary>
		/// On Delete, every selected row is removed: its fourth column is subtracted from the total
		/// in textBox1 and its account id goes into removedItems. For example, a total of 500.00
		/// with rows of 120.00 and 30.00 removed shows 350.00. A row near the removed position is
		/// then selected so deleting can go on from the keyboard. Any exception in this block is
		/// caught and ignored.
		/// </summary>
		private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.Equals(System.Windows.Forms.Keys.Delete))
			{
				if(removedItems == null)
					removedItems = new List<int>();
				try{
					int index = 0;
					// Item 0 is always taken because removing an item shrinks SelectedItems, so
					// the loop ends when the selection is empty.
					while(listView1.SelectedItems.Count > 0)
					{
						ListViewItem item = listView1.SelectedItems[0];
						BalHelp b = (BalHelp)item.Tag;
						removedItems.Add(b.acctid);
						long start = NORMETOAdmin.getMoneyValue(item.SubItems[3].Text);
						long end = NORMETOAdmin.getMoneyValue(textBox1.Text) - start;
						textBox1.Text = NORMETOAdmin.displayMoney(end, false);
						index = item.Index;
						listView1.Items.Remove(item);
					}
					// index is the position of the last removed row, where the next row now sits.
					// If that row was the last one, the row before it is selected. When the list
					// is now empty, index 0 selects nothing.
					if(listView1.Items.Count > index)
					{
						listView1.Items[index].Selected = true;
					}else if(index != 0) {
						listView1.Items[index - 1].Selected = true;
					}
					
				}catch(Exception)
				{}
			}
		}
		
		/// <summary>
		/// The total box and both portal buttons follow the list's visibility, and run hides the
		/// list, so they are off during a run.
		/// </summary>
		private void listView1_VisibleChanged(object sender, System.EventArgs e)
		{
			textBox1.Visible = this.listView1.Visible;
			buttonUpload2Portal.Enabled = this.listView1.Visible;
			buttonPortalDownload.Enabled = buttonUpload2Portal.Enabled;
		}
		
		/// <summary>
		/// Opens the patient window for the form's acctid field, not the clicked row. A
		/// NORMETOException from the load is swallowed.
		/// </summary>
		private void listView2_DoubleClick(object sender, System.EventArgs e)
		{
			try{
				admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, this.acctid));
			}
			catch(NORMETOException) {
			}
		}
		
		/// <summary>
		/// Click handler of a button inside the notes popup. It takes the notes text, closes the
		/// popup and prints a statement for each row of listView1 without preview. It then adds one
		/// correspondence note covering all the printed accounts.
		/// </summary>
		private void printNotes(object sender, System.EventArgs e)
		{
			try{
				normeto.libs.admin_pu ap = (normeto.libs.admin_pu)((Button)sender).Parent;
				notes = ap.textBox1.Text;
				// Empty text counts as no notes, so printPat leaves out the bold notes block.
				if(notes == "")
					notes = null;
				ap.Close();
				no_preview = true;
				ps2 = admin.getPrinterSettings();
				List<int> acctids_to_text = new List<int>();
				for(int i = 0; i < listView1.Items.Count; i++)
				{
					ListViewItem item = listView1.Items[i];
					BalHelp b = (BalHelp)item.Tag;
					print_acctid = b.acctid;
					// Base type codes are 1 (neither box), 2 (checkBox2) and 3 (checkBox3), and
					// checkBox2 wins when both are checked. When iv.pdtype is 1 each code is 5
					// higher: 6, 7 or 8.
					print_type = (print_types)((iv.pdtype==1)? 6:1);
					if(checkBox2.Checked)
					{
						print_type = (print_types)((iv.pdtype==1)? 7:2);
					}
					else if(checkBox3.Checked)
					{
						print_type = (print_types)((iv.pdtype==1)? 8:3);
					}
	
					if(iv != null)
					{
						iv = admin.getInvoiceView(getLocationID()[0]);
					}
					// Clearing c makes printPat build its lines from the account's invoices
					// instead of from list items.
					c = null;
					if(notes != null && !notes.Equals(""))
						iv.header = notes;
					
					// Ids are collected so the correspondence note is added once, after every
					// statement has been started.
					acctids_to_text.Add(print_acctid);
					printStart(getLocationID());
				}
				acctids = acctids_to_text.ToArray();
				if(credit)
				    Callaren.Utilities3.addCorrespondanceNotes(acctids,"Sent Credit on Account Statement");
				else
					Callaren.Utilities3.addCorrespondanceNotes(acctids,"Sent Past Due Statement");

			}catch(Exception er)
			{
				System.Windows.Forms.MessageBox.Show("Unable to Print :"+er);
			}
		}
		/// <summary>
		/// Logo bytes are cached per location id in a static dictionary, so each location's logo is
		/// fetched once for all pages and accounts.
		/// </summary>
		static byte[] getLogo(int locid)
		{
			if (logoDic == null)
				logoDic = new Dictionary<int, byte[]>();
			if (logoDic.ContainsKey(locid))
				return logoDic[locid];
			logoDic.Add(locid, NORMETOAdmin.Admin.getCompLogo(locid));
			return logoDic[locid];
		}
		
		/// <summary>
		/// Draws one page of a plain statement for print_acctid. The first page gets the billing
		/// address, the patient name and the optional notes; later pages get the date, page number
		/// and name. On every page the full line list is rebuilt from the invoices, then drawn from
		/// index al_num on.
		/// </summary>
		private static void printPat(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Callaren.CNIPrinter.printHeader(g,iv, getLogo(iv.locid));
			AuditLog_RecordAction.AddWrapper alAddWrapPat = null;
			Patient p = admin.getPatient(print_acctid, out alAddWrapPat);
			
			if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing Patient Demographics to page", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[]{NORMETOAdmin.SubDataType.Demographics}), null);
			
			Font f = new Font(FontFamily.GenericSansSerif, 10);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			float noteheight = 0;
			if(page == 0)
			{
				
				al_num = 0;
				// paddr_left swaps the date and address columns, and it also decides where the
				// amount-due box goes on the first page.
				if(iv.paddr_left)
				{
					g.DrawString("Date: "+NORMETOAdmin.displayDate(DateTime.Today), f, Brushes.Black, 600,200, sf);
					g.DrawString(p.getBillingInfo(out alAddWrapPat), f, Brushes.Black, 100,200, sf);
					if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					
					sf.Alignment = StringAlignment.Center;
					g.DrawString("Patient: "+p.getName(true, admin.hideNickname, out alAddWrapPat), f, Brushes.Black,400,170, sf);
					if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					
					sf.Alignment = StringAlignment.Near;
				}
				else
				{
					g.DrawString("Date: "+NORMETOAdmin.displayDate(DateTime.Today), f, Brushes.Black, 100,200, sf);
					g.DrawString(p.getBillingInfo(out alAddWrapPat), f, Brushes.Black, 520,200, sf);
					if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					
					sf.Alignment = StringAlignment.Center;
					g.DrawString("Patient: "+p.getName(true, admin.hideNickname, out alAddWrapPat), f, Brushes.Black,400,170, sf);
					if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					
					sf.Alignment = StringAlignment.Near;
				}
				if(notes != null)
				{
					sf.FormatFlags = StringFormatFlags.FitBlackBox;
					Font f2 = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
					g.DrawString(notes, f2, Brushes.Black, new RectangleF(40,300,720,400),sf);
					// noteheight is the measured notes height plus 15, and pushes the column
					// header and all rows down by that much.
					noteheight = g.MeasureString(notes, f2, 800, sf).Height + 15;
					sf.FormatFlags = StringFormatFlags.NoWrap;
				}
			}
			else
			{
				g.DrawString("Date: "+NORMETOAdmin.displayDate(DateTime.Today), f, Brushes.Black, 600,200, sf);
				g.DrawString("Page: "+(page + 1), f, Brushes.Black, 725,1030, sf);
				sf.Alignment = StringAlignment.Center;
				g.DrawString("Patient: "+p.getName(out alAddWrapPat), f, Brushes.Black,400,170, sf);
				sf.Alignment = StringAlignment.Near;
			}
			AuditLog_RecordAction.AddWrapper pat = null,inv = null,pay = null;
			long bal = 0;
			long bal2 = 0;
			// Each entry is a string array holding one printed line.
			ArrayList transs = new ArrayList();
			Invoice[] invs = admin.getInvs(p.acctid, out pat, out inv,	out pay);
			// Invoices are walked from the last index down to 0. For past_due_lastinv, only the
			// invoice at index 0 gets its transactions listed.
			for(int i = invs.Length - 1; i >= 0; i--)
			{
				Invoice inv2 = invs[i];
				// Past-due types skip invoices whose patient and insurance balances are both zero.
				if((print_type == print_types.past_due || print_type == print_types.past_due_wopayins) && inv2.pat_balance == 0 && inv2.ins_balance == 0)
					continue;
				// An invoice's transactions count when print_type is 0, when the company's
				// past-due mode is not separate or merge_last_invoice, when staticlocid holds 0,
				// or when the invoice's location is in staticlocid.
				if(print_type == 0 || !((compStatic.pastduetype==Company.pastdue_multiloc.separate || compStatic.pastduetype==Company.pastdue_multiloc.merge_last_invoice) && !staticlocid.Contains(0)) || staticlocid.Contains(invs[i].locid))
				{
					for(int j = 0; j < inv2.trans.Count; j++)
					{
						Trans tran = inv2.trans[j];
						if(tran.isVoid())
							continue;
						// Balances add up even for unlisted transactions, so the running totals
						// and the amount due stay correct.
						bal += tran.pat_bal;
						bal2 += tran.ins_bal;
						if(print_type != print_types.selected && !(print_type == print_types.past_due_lastinv && i != 0))
						{
							// The original amount comes from the "g" value and falls back to
							// patient plus insurance when that is zero. It is the eighth column,
							// which is drawn only for past_due_wopayins.
							long origbal = tran.getLValue("g");
							if(origbal == 0)
							{
								origbal = tran.pat_bal + tran.ins_bal;
							}
							
							// Once both running balances reach zero, the lines gathered so far are
							// dropped, so the statement starts after the last time the account was
							// settled. For example, a charge of 100 and a payment of -100 clear
							// the list. Type 0 and past_due_lastinv keep everything.
							if(print_type != 0 && print_type != print_types.past_due_lastinv && bal == 0 && bal2 == 0)
							{
								transs.Clear();
							}else{
								string desc = tran.getDesc();
								// The description is cut one character before "UPC:", dropping the
								// separator. This happens only when "UPC:" is not at the very
								// start.
								if(compStatic.hideFrameUPC && desc.IndexOf("UPC:") > 0){
									desc = desc.Substring(0,desc.IndexOf("UPC:")-1);
								}
								
								transs.Add(new string[]{
								           	NORMETOAdmin.displayDate(inv2.date), tran.bc, desc,
								           	NORMETOAdmin.displayMoney(tran.pat_bal, false),
								           	NORMETOAdmin.displayMoney(tran.ins_bal, false),
								           	NORMETOAdmin.displayMoney(bal, false),
								           	NORMETOAdmin.displayMoney(bal2, false), 
								           	NORMETOAdmin.displayMoney(origbal, false)
								           });
							}
						}
					}
				}
				for(int j = 0; j < inv2.pays.Count; j++)
				{
					TransP tran = inv2.pays[j];
					if(tran.isVoided())
						continue;
					// In the multi-location modes, a payment is skipped when its location, or its
					// invoice's location for merge_last_invoice, is not selected. This does not
					// apply to type 0 or when staticlocid holds 0.
					if(print_type != 0 && !staticlocid.Contains(0) && (!(compStatic.pastduetype!=Company.pastdue_multiloc.separate || staticlocid.Contains(tran.locid)) || compStatic.pastduetype==Company.pastdue_multiloc.merge_last_invoice && !staticlocid.Contains(tran.invoicelocid)))
						continue;
					bal += tran.pat_bal;
					bal2 += tran.ins_bal;
					// Transfers never clear the list. past_due_wopayins still adds payments to the
					// balances but lists no payment lines.
					if(!tran.isTransfer() && (print_type != 0 && bal == 0 && bal2 == 0
					                          && !(print_type == print_types.past_due_lastinv)))
					{
						transs.Clear();
					}else if(print_type!=print_types.past_due_wopayins){
						// Type 10 payments are listed with a description only and blank amount
						// columns.
						if(tran.type == 10)
							transs.Add(
								new string[]{
						                           		NORMETOAdmin.displayDate(tran.day), "",
														(compStatic.renWriteOff) ? normeto.libs.CNIcomponent.getStrFromXML(tran.xml, "a").Replace("Insurance Write Off",writeoffDisplayString) : normeto.libs.CNIcomponent.getStrFromXML(tran.xml, "a"),
														"", "", "", ""});
						else
							transs.Add(
								new string[]{
						                           		NORMETOAdmin.displayDate(tran.day), "",
														(compStatic.renWriteOff) ? normeto.libs.CNIcomponent.getStrFromXML(tran.xml, "a").Replace("Insurance Write Off",writeoffDisplayString) : normeto.libs.CNIcomponent.getStrFromXML(tran.xml, "a"),
														NORMETOAdmin.displayMoney(tran.pat_bal, false),
														NORMETOAdmin.displayMoney(tran.ins_bal, false),
														NORMETOAdmin.displayMoney(bal, false),
														NORMETOAdmin.displayMoney(bal2, false),});
					}
				}
			}
			// When list items were passed in, their seven columns replace the built lines, but bal
			// for the amount due still comes from the invoices.
			if(c != null)
			{
				transs.Clear();
				for(int k = 0; k < c.Count; k++)
				{
					ListViewItem lvi = (ListViewItem)c[k];
					string desc = lvi.SubItems[2].Text;
							if(compStatic.hideFrameUPC && desc.IndexOf("UPC:") > 0){
								desc = desc.Substring(0,desc.IndexOf("UPC:")-1);
							}
					transs.Add(new string[]{lvi.SubItems[0].Text,lvi.SubItems[1].Text,desc,
					           	lvi.SubItems[3].Text,lvi.SubItems[4].Text,lvi.SubItems[5].Text,lvi.SubItems[6].Text});
				}
			}
			// Amount Due shows only the patient balance, not insurance.
			string tstr = "Amount Due: $"+NORMETOAdmin.displayMoney(bal, false);
			
			float width = g.MeasureString(tstr, f).Width;
			int xval = 548;
			if(page == 0 && !iv.paddr_left)
			{
				xval = 128;
			}
			g.DrawRectangle(Pens.Black, xval, 218, width + 10, 20);
			g.DrawString(tstr, f, Brushes.Black, xval+5,220, sf);
			
			string properties = "Date                     Bill Code                                            Description                                        ";
			if(print_type == print_types.past_due_wopayins)
				properties+=     "                                                                                        Amount";
			else
				properties+= "Patient                Insurance        Pat  Total                   Ins  Total";
			
			g.DrawString(properties, new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold | FontStyle.Underline), Brushes.Black, 45,300+noteheight, sf);

			float y = 320+noteheight;
			
			int bx=175; int bwidth = 275; // desc
			if(print_type==print_types.past_due_wopayins) {bx=220; bwidth=350;}
			// Rows are 20 points apart, starting at 320 plus noteheight. Past y 1000, al_num moves
			// ahead by the rows drawn and another page is requested. With noteheight 0, rows i=0
			// to 34 fit (y=1000) and i=35 (y=1020) breaks.
			for(int i = 0; i + al_num < transs.Count; i++)
			{
				y = 320+20*i + noteheight;
				if(y > 1000)
				{
					al_num += i;
					page++;
					e.HasMorePages = true;
					return;

				}
				string[] ts = (string[])transs[i + al_num];
				sf.Alignment = StringAlignment.Near;
				// Date
				g.DrawString(ts[0], f, Brushes.Black, 45,y, sf);
				
				// Bill code
				g.DrawString(ts[1], f, Brushes.Black, new RectangleF(125,y,50,18), sf);
				
				// Description
				g.DrawString(ts[2], f, Brushes.Black, new RectangleF(new PointF(bx,y), new SizeF(bwidth,18)), sf);
				
				sf.Alignment = StringAlignment.Far;
				if(print_type!=print_types.past_due_wopayins){	// unless past due payments hide detail totals
					// Pat Balance Change
					g.DrawString(ts[3], f, Brushes.Black, 495,y, sf);
					
					// Ins Balance Change
					g.DrawString(ts[4], f, Brushes.Black, 575,y, sf);
					
					// Pat Balance
					g.DrawString(ts[5], f, Brushes.Black, 655,y, sf);
					
					// Ins Balance
					g.DrawString(ts[6], f, Brushes.Black, 755,y, sf);
				}else if(ts.Length>7){
					// Only lines with an eighth column have an original amount to show, and
					// payment lines have seven.
					g.DrawString(ts[7], f, Brushes.Black, 755,y, sf);
				}
					
				
			}
			// If the last row lies below 950, the totals block won't fit. The page ends with
			// al_num at the end of the list, so the next page draws no rows, only the totals.
			if(y > 950)
			{
				al_num = transs.Count;
				page++;
				e.HasMorePages = true;
			}else{
				y+=20;
				int lineWidth=755;
				g.DrawLine(Pens.Black, 45,y,755,y);
				y+=2;
				g.DrawString("Balance Due", new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold), Brushes.Black, 75,y);
				sf.Alignment = StringAlignment.Far;
				Font LargeAmountFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
				// The balance lines up under the Pat Total column, or under Amount for
				// past_due_wopayins.
				if(print_type!=print_types.past_due_wopayins)
					lineWidth = 655;
				g.DrawString(VelteRix.BasicUtilities.currency_symbol + NORMETOAdmin.displayMoney(bal, false), LargeAmountFont, Brushes.Black, lineWidth, y+2, sf);
				y+=20;
				g.DrawLine(Pens.Black, 45,y,755,y);
				
				// Resetting here lets the next statement printed start again from its first page.
				page = 0;
				al_num = 0;
			}
		}
		/// <summary>
		/// Prints a statement using the custom layout all. The first page draws the layout values,
		/// the diagnosis codes and the logo, then transactions. print_Trans2's result is stored in
		/// page and passed back as the start on the next call, and -1 ends the document and resets
		/// page.
		/// </summary>
		private static void printPatCustom(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			if(page == 0)
			{
				
				al_num = 0;
				List<AuditLog_RecordAction.AddWrapper> lalAddWrap;
				string[][][] res = getVals(patient,emps,ins,compStatic, iv, last_inv, trans, out lalAddWrap);
				if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(lalAddWrap, NORMETOAdmin.DataActionType.Print, "Printing", "to custom page");

				all.print(g,res);
				// Layout coordinates are divided by IHscale to turn them into page units.
				int ty = (int)(all.getTransY() / normeto.opti.utilities.Utilities.IHscale);
				
				if(!all.getDiagHidden())
				{
					int dx = (int)(all.getDiagX() / normeto.opti.utilities.Utilities.IHscale);
					int dy = (int)(all.getDiagY() / normeto.opti.utilities.Utilities.IHscale);
					Font f = new Font(FontFamily.GenericSansSerif, 8);
					int diagheight = normeto.opti.printing.printStatic.printDiagCodes2(g, getDiagsStr(last_inv), dx,dy,f);
					// If the diagnosis block reaches below the transaction start, transactions
					// start 3 units below the block instead.
					if(dy + diagheight + 3 > ty)
					{
						ty = dy+diagheight + 3;
					}
				}
				all.printLogo(g,getLogo(iv.locid));
				page = normeto.opti.printing.printStatic.print_Trans2(g, all.getCols(), all.getWidths(normeto.opti.utilities.Utilities.IHscale),
				                                      all.getColOrder(), trans, (int)(all.getTransX() / normeto.opti.utilities.Utilities.IHscale),
				                                      ty, all.getTransFont(normeto.opti.utilities.Utilities.IHscale),
				                                      (int)(all.getTransHeight() / normeto.opti.utilities.Utilities.IHscale),0, all.getPrintPrevBal());
				if(page != -1)
					e.HasMorePages = true;
				else
					page = 0;
			}
			else
			{
				int curpage = page;
				page = normeto.opti.printing.printStatic.print_Trans2(g, all.getCols(), all.getWidths(normeto.opti.utilities.Utilities.IHscale),
				                                      all.getColOrder(), trans,(int)(all.getTransX() / normeto.opti.utilities.Utilities.IHscale),
				                                      160, all.getTransFont(normeto.opti.utilities.Utilities.IHscale),1040,
				                                      curpage, false);
				// end is the last position shown on this page. When printing has finished, page is
				// -1, so end becomes trans.Length.
				int end = page - 1;
				if(end < 0)
					end = trans.Length;
				if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing Patient name to page", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[]{NORMETOAdmin.SubDataType.Demographics}), null);
				AuditLog_RecordAction.AddWrapper alAddWrapPat2 = null;
				g.DrawString("Patient :"+patient.getName(true, admin.hideNickname, out alAddWrapPat2)+"                                                                      Total Transactions: "+trans.Length+" on this page ["+curpage+" - "+end+"]", new Font(FontFamily.GenericSansSerif, 10), Brushes.Black, 30,1050);
				// Later pages get the header without a logo.
				Callaren.CNIPrinter.printHeader(g,iv,null);
				

				
				
				if(page != -1)
				{
					e.HasMorePages = true;
				}
				else
				{
					page = 0;
				}
			}
		}
		
		/// <summary>
		/// Entry point that prints one account with preview. It stores all the settings in the
		/// static fields, then calls printStart. Only locid[0] picks the invoice view, while the
		/// whole list goes to printStart.
		/// </summary>
		public static void printPatient(normeto.libs.NORMETOAdmin _admin, int acctid, print_types _print_type, List<int> locid, string _notes
		                                , System.Windows.Forms.ListView.SelectedListViewItemCollection _c = null, ArrayList _cc = null)
		{
			print_acctid=acctid;
			admin=_admin;
			getCompStatic();
			
			iv = admin.getInvoiceView(locid[0]);
			if(_notes != null && !_notes.Equals(""))
				iv.header = _notes;
			print_type = _print_type;
			no_preview = false;
			notes = _notes;
			c = _c;
			cc = _cc;
			ps2 = admin.getPrinterSettings();
			printStart(locid);				
		}

		/// <summary>
		/// A negative percentage means the progress report is a message only.
		/// </summary>
		public virtual void prog_change(object sender, ProgressChangedEventArgs e)
		{
				int p = e.ProgressPercentage;
				if(p>-1)
					label43.Text = p+"% "+e.UserState;
				else
					label43.Text = e.UserState.ToString();
		}
		
		/// <summary>
		/// Shows the form's name and moves the progress bar to the reported percentage.
		/// </summary>
		public virtual void progChanged(object sender, ProgressChangedEventArgs e)
		{
			
			int p = e.ProgressPercentage;
			label1.Text = this.name;
			progressBar1.Value = p;
		}
		
		/// <summary>
		/// Expects entries for the same account to be next to each other. Within each account, any
		/// run of entries whose patient balances add up to zero is dropped. For example, 50, -50,
		/// 30 keeps only 30. An empty list is returned as it is.
		/// </summary>
		private List<BalHelp> removePaidOnMultiInvoices(List<BalHelp> bal)
		{
			List<BalHelp> res = new List<BalHelp>();
			
			List<BalHelp> running = new List<BalHelp>();
			
			BalHelp b = null;
			long runningBal = 0;
			if(bal.Count == 0)
				return bal;
			int curr = bal[0].acctid;
			for(int i = 0; i < bal.Count; i++)
			{
				b = bal[i];
				if(curr != b.acctid)
				{
					res.AddRange(running);
					running.Clear();
					curr = b.acctid;
					runningBal = 0;
				}
				running.Add(b);
				runningBal += b.pat_bal;
				if(runningBal == 0)
					running.Clear();
			}
			res.AddRange(running);
			return res;
		}
		
		
		
		/// <summary>
		/// A new BackgroundWorker is built and wired up on each call. RunWorkerAsync returns at
		/// once, so the "end" log entry is written before the work finishes.
		/// </summary>
		public virtual void run()
		{
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			report_ran = DateTime.Now;
			listView1.Visible = false;
			groupBox4.Visible = false;
			this.bw = new System.ComponentModel.BackgroundWorker();
			this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doWork);
			this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workCompleted);
			this.bw.WorkerReportsProgress = true;
			this.bw.WorkerSupportsCancellation = true;
			this.bw.ProgressChanged+=new ProgressChangedEventHandler(this.progChanged);
			this.bw.RunWorkerAsync();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		private void repPage_pd_Load(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// label1 is shown and hidden together with the progress bar.
		/// </summary>
		private void progressBar1_VisibleChanged(object sender, System.EventArgs e)
		{
			this.label1.Visible = this.progressBar1.Visible;
		}
		
		#endregion
		
	}
}
