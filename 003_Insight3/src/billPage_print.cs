/*
 * Prints one invoice from the open billPage form, taking every value from its controls, lists and
 * the invoice view for its location. PrintSinglePage picks the custom layout (print_Invoice3,
 * which hands drawing to the form's layout object and printStatic) or the standard layout
 * (print_Invoice, which draws the header, patient block, diagnosis table, bill-code table,
 * balances and footer itself). Page breaks are carried by one cursor, Print_page: 0 means lay out
 * a first page, any other value sends the next call into a continuation branch, and printStatic's
 * -1 means done. Each method that runs out of room sets e.HasMorePages and leaves the cursor set
 * for the next call. The cursor is stored per pageIndex and saved and restored across copies, so
 * later copies repeat the same page breaks. PageCount is fixed at 1, and setLandscape turns the
 * page to landscape whenever more than one copy shares a sheet.
 */
using System.Windows.Forms;using normeto.libs;using System.Drawing.Printing;using System.Drawing;using System.Text;using System;using normeto.opti.utilities;using CBU=VelteRix.BasicUtilities;namespace Insight3{public class billPage_print:PagePrint{private billPage billPage;private int print_page;private int print_pageTemp;private int print_pagePrev;private int Print_page{get{if((int)pageIndex==(int)1){return print_page;}return print_pageTemp;}set{if((int)pageIndex==(int)1){print_page=value;}else {print_pageTemp=value;}}}protected override int PageCount{get{return(int)1;}}public billPage_print(NORMETOAdmin admin,billPage billPage):base(admin)
{TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"start"));this.billPage=billPage;allowMorePps=false;allowMoreCps=true;TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"end"));}protected override void PrintSinglePage(object sender,PrintPageEventArgs e,Graphics g){try
{if(((int)page==(int)0) && ((int)pageIndex==(int)1)){print_page=0;print_pageTemp=0;print_pagePrev=0;}if(((int)pageIndex==(int)1) && ((int)copyIndex==(int)1))print_pagePrev=print_page;if(((int)pageIndex>(int)1) && ((int)copyIndex>(int)1))print_pageTemp=print_pagePrev;if((!(this.billPage!=null && !this.billPage.IsDisposed) || this.billPage.Disposing))return;if(this.billPage.RdoViewCustom.Checked)print_Invoice3(sender,e,g);else print_Invoice(sender,e,g);}catch(System.ArgumentException ex){if(((ex.Message.Contains("Font \'") && ex.Message.Contains("\' cannot be found."))))CustomMessageBox.ShowBox("Printing Error","A font is missing from this system that\'s required in order to print.\r\n\r\n"+ex.Message);else throw ex;}}public void print_Invoice(object sender,PrintPageEventArgs e,Graphics g){if((!(this.billPage!=null && !this.billPage.IsDisposed) || this.billPage.Disposing))return;Invoice_View invV=admin.getInvoiceView(this.billPage.getOldLocationID());if((object)this.billPage.c!=null){byte[] b=admin.getCompLogo(invV.locid);Callaren.CNIPrinter.printHeader(g,invV,b);if(((int)Print_page==(int)0)){string taxidObj=this.billPage.c.getTaxID(invV.locid);if(this.billPage.CboOldInvProvider.SelectedItem is Employee){Employee emp=(Employee)this.billPage.CboOldInvProvider.SelectedItem;if(!String.IsNullOrEmpty(emp.taxid))taxidObj=emp.taxid;}if(invV.show_taxid && !String.IsNullOrEmpty(taxidObj)){if(taxidObj.StartsWith("*"))taxidObj=taxidObj.Substring(1);StringFormat strfmt2=new StringFormat();strfmt2.Alignment=StringAlignment.Center;g.DrawString(new StringBuilder().Append("For insurance purposes Tax ID: ").Append(taxidObj).ToString(),new Font("Arial",6,FontStyle.Regular,GraphicsUnit.Point,((byte)(0))),Brushes.Black,400,176,strfmt2);}}}Font font=new Font(FontFamily.GenericSansSerif,10f);float step_height=0;if(((int)Print_page==(int)0)){AuditLog_RecordAction.AddWrapper logListPat=null;string billingInfo=this.billPage.patient.getBillingInfo(out logListPat);AuditLog_RecordAction.convertAndAdd2(logListPat,NORMETOAdmin.DataActionType.View,"Printing","to page");step_height=220+g.MeasureString(billingInfo,font).Height;float xCoord=520;float xTitle=70;if(invV.paddr_left){xCoord=90;xTitle=520;}string date="";Nullable<DateTime> invDateObj=null;if(this.billPage.CboInvoices.SelectedItem!=null && this.billPage.CboInvoices.SelectedItem is Invoice)invDateObj=((Invoice)this.billPage.CboInvoices.SelectedItem).date;date=NORMETOAdmin.displayDate(invDateObj);if(this.billPage.quote==false){g.DrawString(new StringBuilder().Append("Date of Service: ").Append(date).ToString(),font,Brushes.Black,xCoord - 10,180);g.DrawString(billingInfo,font,Brushes.Black,xCoord,212);g.DrawString("Invoice:",font,Brushes.Black,xTitle,176);}else {g.DrawString(new StringBuilder().Append("Date of Quote: ").Append(date).ToString(),font,Brushes.Black,xCoord - 10,180);g.DrawString(billingInfo,font,Brushes.Black,xCoord,212);g.DrawString("Invoice:",font,Brushes.Black,xTitle,176);}
// The value column sits 70 points to the right of the label column xTitle, which is 70 or 520
// depending on paddr_left, so the labels and the billing address swap sides together.
g.DrawString(this.billPage.TextBox2.Text,font,Brushes.Black,xTitle + 70,176);
g.DrawString("Patient:",font,Brushes.Black,xTitle,196);
g.DrawString(this.billPage.TxtNewInvPatient.Text,font,Brushes.Black,xTitle + 70,196);
// The three label rows are 20 points apart starting at 176, so the last one sits near 216; this is
// why step_height is raised to at least 240 below.
g.DrawString("Provider:",font,Brushes.Black,xTitle,216);
g.DrawString(this.billPage.CboOldInvProvider.Text,font,Brushes.Black,xTitle + 70,216);
// step_height is 220 plus the measured billing text, so a 14-point address gives 234, which is
// then raised to 240. The header is drawn bold but measured with the regular font at width 600,
// plus a 10-point gap. If the header alone pushes past 1000, the page ends and a nonzero
// Print_page sends the next call into the else branch, which starts the bill-code table at 160
// with no header block. Hidden diagnoses still reserve 100 points. The HasMorePages checks return
// before the footer so it is only drawn on the page where the codes finish.
if(step_height<240)step_height=240;if(!string.Equals(invV.header,"")){if(invV.fonts!=null && invV.fonts[3]!=null)font=invV.fonts[3];g.DrawString(invV.header,new Font(font,FontStyle.Bold),Brushes.Black,new RectangleF(100,step_height,600,800));step_height+=(g.MeasureString(invV.header,font,600)).Height + 10;if(step_height>1000){e.HasMorePages=true;Print_page=(int)1;return;}}if(!this.billPage.ChkHideDiag.Checked){step_height+=invV.diagOffset;step_height+=printDiagCodes(g,(int)step_height);}else{step_height+=100;}if(e.HasMorePages)return;step_height+=printBillCodes(e,g,(int)step_height);if(e.HasMorePages)return;}else {step_height=160+printBillCodes(e,g,(int)160);if(e.HasMorePages)return;}
// Vals are fetched on every page, including continuation pages, and the view is written to the
// audit log each time; here they only feed getFooter.
AuditLog_RecordAction.AddWrapper logList=null;string[][][] vals=this.billPage.getVals(invV,out logList);AuditLog_RecordAction.convertAndAdd(logList,NORMETOAdmin.DataActionType.View,null,(System.Collections.Generic.List<NORMETOAdmin.SubDataType>)null,(System.Collections.Generic.List<NORMETOAdmin.DataType>)null);
// The footer starts at whatever height this page reached, and printFooter may request another page
// itself. The two-argument print_Invoice3 forwards to the three-argument version with a null
// Graphics.
String test=this.billPage.getFooter(invV,vals);if(!test.Equals("")){printFooter(test,step_height,e,g);}if(this.billPage.preview==true){this.billPage.preview=false;}}public void print_Invoice3(object sender,PrintPageEventArgs e){print_Invoice3(sender,e,null);}public void print_Invoice3(object sender,PrintPageEventArgs e,Graphics g){if((!(this.billPage!=null && !this.billPage.IsDisposed) || this.billPage.Disposing))return;Invoice_View invV=admin.getInvoiceView(this.billPage.getOldLocationID());if(((int)Print_page==(int)0)){
// The first custom page draws the whole layout, then places the transaction table at transY. If
// the diagnosis block (diagY + tempH + 3) would run past transY, the table moves below it: diagY
// 300 and tempH 80 give 383, which replaces a transY of 350. All layout positions are divided by
// Utilities.IHscale, and the table height by 0.6f. print_Trans2 is given start index 0, and its
// return value becomes the cursor.
AuditLog_RecordAction.AddWrapper logList=null;string[][][] vals=this.billPage.getVals(invV,out logList);AuditLog_RecordAction.convertAndAdd(logList,NORMETOAdmin.DataActionType.View,null,(System.Collections.Generic.List<NORMETOAdmin.SubDataType>)null,(System.Collections.Generic.List<NORMETOAdmin.DataType>)null);this.billPage.all.print(g,this.billPage.setPortalAccess(vals,invV.accessWebsite,false));if(this.billPage.all.getShowLogo()){byte[] b=admin.getCompLogo(invV.locid);this.billPage.all.printLogo(g,b);}int diag_height=(int)(this.billPage.all.getTransY()/Utilities.IHscale);if(!this.billPage.all.getDiagHidden()){int tempH=normeto.opti.printing.printStatic.printDiagCodes2(g,this.billPage.getDiagsStr(),(int)(this.billPage.all.getDiagX()/Utilities.IHscale),(int)(this.billPage.all.getDiagY()/Utilities.IHscale),new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,8));diag_height=(int)(this.billPage.all.getTransY()/Utilities.IHscale);if(((int)(this.billPage.all.getDiagY()/Utilities.IHscale) + tempH + 3 > diag_height)){diag_height=(int)(this.billPage.all.getDiagY()/Utilities.IHscale) + tempH + 3;}}int trans_page=normeto.opti.printing.printStatic.print_Trans2(g,this.billPage.all.getCols(),this.billPage.all.getWidths(Utilities.IHscale),this.billPage.all.getColOrder(),this.billPage.trans,(int)(this.billPage.all.getTransX()/Utilities.IHscale),diag_height,this.billPage.all.getTransFont(Utilities.IHscale),(int)(this.billPage.all.getTransHeight()/0.6f),0,this.billPage.all.getPrintPrevBal());Print_page=trans_page;
if(!(Print_page==-1)){e.HasMorePages=true;if(Print_page==0)Print_page=1;}else {if(this.billPage.preview==true)this.billPage.preview=false;Print_page=0;}}else {int page=Print_page;Print_page=normeto.opti.printing.printStatic.print_Trans2(g,this.billPage.all.getCols(),this.billPage.all.getWidths(Utilities.IHscale),this.billPage.all.getColOrder(),this.billPage.trans,(int)(this.billPage.all.getTransX()/Utilities.IHscale),120,this.billPage.all.getTransFont(Utilities.IHscale),1040,page,this.billPage.all.getPrintPrevBal());int endTran=Print_page-1;if(endTran<0)endTran=this.billPage.trans.Length;AuditLog_RecordAction.AddWrapper logList=null;string pname=this.billPage.patient.getName(out logList);AuditLog_RecordAction.convertAndAdd2(logList,NORMETOAdmin.DataActionType.View,"Printing","to page");g.DrawString(new StringBuilder().Append("Patient :").Append(pname).Append("                                                                      Total Tranactions: ").Append(this.billPage.trans.Length).Append(" on this page [").Append(page).Append(" - ").Append(endTran).Append("]").ToString(),new Font(FontFamily.GenericSansSerif,10),Brushes.Black,30,1050);Callaren.CNIPrinter.printHeader(g,invV,null);
// printDiagCodes returns the vertical space it used, or 0 when the list is empty. More than four
// codes switch to a 660-wide two-pair-per-row grid, and four or fewer use a single 330-wide
// column.
if(!(Print_page==-1))e.HasMorePages=true;else Print_page=0;}}private float printDiagCodes(Graphics g,int initial_height){int len=this.billPage.ListView1.Items.Count;Font font=this.billPage.shrinkFont(this.billPage.ListView1.Font);StringFormat sf=new StringFormat();sf.Trimming=StringTrimming.EllipsisCharacter;if((len==(int)0)){return 0;}if(len>4){g.FillRectangle(Brushes.Gainsboro,80,initial_height - 2,660,20);
g.DrawString("Diagnosis",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,83,initial_height);
g.DrawString("Description",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,163,initial_height);
g.DrawString("Diagnosis",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,413,initial_height);
// Items are taken two at a time, each pair sharing a 15-point row below an 18-point heading, so
// a=4 lands on row 2 at initial_height + 48.
g.DrawString("Description",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,493,initial_height);for(int a=0;a<len;a+=2){ListViewItem item2=this.billPage.ListView1.Items[a];int lineY=initial_height+18+(a / 2 * 15);g.DrawString(item2.SubItems[(int)0].Text,font,Brushes.Black,new RectangleF(83,lineY + 2,77,13),sf);
g.DrawRectangle(Pens.Gainsboro,new Rectangle(80,lineY,80,15));g.DrawString(item2.SubItems[(int)1].Text,font,Brushes.Black,new RectangleF(163,lineY + 2,247,13),sf);
// The right-hand pair is drawn only if it exists, so with an odd count the last row has its left
// half filled and its right cells empty.
g.DrawRectangle(Pens.Gainsboro,new Rectangle(160,lineY,250,15));g.DrawRectangle(Pens.Gainsboro,new Rectangle(410,lineY,80,15));g.DrawRectangle(Pens.Gainsboro,new Rectangle(490,lineY,250,15));if(a+1<len){item2=this.billPage.ListView1.Items[a + 1];g.DrawString(item2.SubItems[(int)0].Text,font,Brushes.Black,new RectangleF(413,lineY + 2,77,13),sf);
g.DrawString(item2.SubItems[(int)1].Text,font,Brushes.Black,new RectangleF(493,lineY + 2,247,13),sf);
}}
g.DrawRectangle(Pens.Black,new Rectangle(80,initial_height - 2,660,20));
// The outer box spans 36 points plus 15 for each row after the first. The returned height is (len
// / 2) * 15 + 55, so len 5 gives a box height of 66 and a return of 85.
g.DrawRectangle(Pens.Black,new Rectangle(80,initial_height - 2,660,36 + (((len - 1) / 2) * 15)));return(((len / 2) * 15) + 55);}else {g.FillRectangle(Brushes.Gainsboro,250,initial_height - 2,330,20);
g.DrawString("Diagnosis",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,253,initial_height);
g.DrawString("Description",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,333,initial_height);for(int b=0;b<len;b++){ListViewItem item3=this.billPage.ListView1.Items[b];int lineY2=initial_height+18+(b * 15);g.DrawString(item3.SubItems[(int)0].Text,font,Brushes.Black,new RectangleF(253,lineY2 + 2,77,13),sf);
g.DrawRectangle(Pens.Gainsboro,new Rectangle(250,lineY2,80,15));g.DrawString(item3.SubItems[(int)1].Text,font,Brushes.Black,new RectangleF(333,lineY2 + 2,247,13),sf);
// Each single-column row is 15 points, drawn as an 80-wide code cell inside a 330-wide outline.
g.DrawRectangle(Pens.Gainsboro,new Rectangle(250,lineY2,330,15));}
g.DrawRectangle(Pens.Black,new Rectangle(250,initial_height - 2,330,20));
// len 3 gives a box of 21 + 45 = 66 and a return of 100. In printBillCodes, red rows are left out
// of all totals. Column 5 is added to the total unless its text ends in a space or ']'. Rows with
// 11 subitems add column 8 to totalIns unless it reads 0.00, and set hasIns when column 4 is
// non-empty. Non-zero totalIns selects the eleven-column width set with discount and split
// columns, hasIns alone selects the set without discount, and otherwise the default set is used.
// Zero widths hide those columns.
g.DrawRectangle(Pens.Black,new Rectangle(250,initial_height - 2,330,15 + 6 + (15 * len)));return((len * 15) + 55);}}private float printBillCodes(PrintPageEventArgs e,Graphics g,int height_dg){int len=this.billPage.ListView2.Items.Count;Font font=this.billPage.shrinkFont(this.billPage.ListView2.Font);Font has_font=new Font(FontFamily.GenericSerif,10,FontStyle.Bold);StringFormat sf=new StringFormat();sf.Trimming=StringTrimming.EllipsisCharacter;float height_final=0;if((len==(int)0)){return 0;}bool hasIns=false;long total=0;long totalIns=0;for(int a=0;a<len;a++){ListViewItem item4=this.billPage.ListView2.Items[a];if(!item4.ForeColor.Equals(Color.Red)){string str=item4.SubItems[(int)5].Text;if(!str.EndsWith(" ") && !str.EndsWith("]")){total+=NORMETOAdmin.getMoneyValue(str);}if((int)item4.SubItems.Count==(int)11){if(!((string.Equals(item4.SubItems[(int)8].Text,"0.00"))))totalIns+=NORMETOAdmin.getMoneyValue(item4.SubItems[(int)8].Text);if(!((string.Equals(item4.SubItems[(int)4].Text,""))))hasIns=true;}}}if(this.billPage.RdoViewColumn.Checked){int[] w={100,100,320,0,0,130,0,0,0,0,0};if(totalIns!=0){int[] v2={70,70,200,0,80,50,0,0,50,65,65};w=v2;}else if(hasIns){int[] v3={70,70,200,0,80,80,0,0,0,75,75};w=v3;}int startX=80;int x=startX;int topX=0;height_final=height_dg;for(int b=0;b + Print_page<len;b++){if(b==0){x+=3;g.DrawString("Bill Code",has_font,Brushes.Black,x + 3,height_dg + 2);
// Headings are drawn only on the first row drawn on each page. x advances by each column width in
// turn, so zero-width columns take no space and their headings are skipped. Right-aligned headings
// are drawn at the running right edge of their column.
x+=w[(int)0];g.DrawString("Proc Code",has_font,Brushes.Black,x,height_dg + 2);
x+=w[(int)1];g.DrawString("Description",has_font,Brushes.Black,x,height_dg + 2);
x+=w[(int)2];x+=w[(int)3];if((int)w[(int)4]!=(int)0)g.DrawString("Insurance",has_font,Brushes.Black,x,height_dg + 2);
x+=w[(int)4];x+=w[(int)5];sf.Alignment=StringAlignment.Far;g.DrawString("Amount",has_font,Brushes.Black,x,height_dg + 2,sf);
x+=w[(int)6];x+=w[(int)7];x+=w[(int)8];if((int)w[(int)8]!=(int)0)g.DrawString("Disc",has_font,Brushes.Black,x,height_dg + 2,sf);
x+=w[(int)9];if((int)w[(int)9]!=(int)0)g.DrawString("Insur",has_font,Brushes.Black,x,height_dg + 2,sf);
x+=w[(int)10];if((int)w[(int)10]!=(int)0)g.DrawString("Patient",has_font,Brushes.Black,x,height_dg + 2,sf);
// Before each row, the y position is derived from the row count on this page. Past 1000, the
// cursor advances by the rows drawn so the next page resumes at the first undrawn item. Only rows
// with 11 subitems that are not red are drawn, but every row advances topX. Columns above index 4
// (w.Length - 7) are right-aligned. With hideFrameUPC, text from one character before "UPC:"
// onward is dropped when the marker is not at the start.
sf.Alignment=StringAlignment.Near;}height_final=height_dg + 20 + (topX * 15);if(height_final>1000){Print_page=Print_page+b;e.HasMorePages=true;return(height_final + 20 - height_dg);}x=startX;ListViewItem item5=this.billPage.ListView2.Items[b + Print_page];if((int)item5.SubItems.Count==(int)11 && !((item5.ForeColor.Equals(Color.Red)))){for(int c=0;c<w.Length;c++){if((int)w[c]!=(int)0){g.DrawLine(Pens.Black,x,(int)height_final,x,(int)height_final + 15);int nx=x+w[c];g.DrawLine(Pens.Black,nx,(int)height_final,nx,(int)height_final + 15);if(w.Length - 7 < c)sf.Alignment=StringAlignment.Far;else sf.Alignment=StringAlignment.Near;string itemVal=item5.SubItems[c].Text ;if(this.billPage.c.hideFrameUPC && itemVal!=null && itemVal.IndexOf("UPC:")>0)itemVal=itemVal.Substring(0,itemVal.IndexOf("UPC:")-1);g.DrawString(itemVal,font,Brushes.Black,new RectangleF(x + 3,(int)height_final + 2,w[c]-3,13),sf);x+=w[c];}}topX++;}}if(height_final>950){Print_page=len;e.HasMorePages=true;return(height_final + 20 - height_dg);}height_final+=20;g.DrawLine(Pens.Black,startX,(int)height_final,740,(int)height_final);height_final+=5;
// Reaching here means every row fit. The 950 check just before this moves the balance block to a
// new page by setting Print_page to len, so on that page the row loop draws nothing and only the
// balances print.
g.DrawString("Balance",new Font(FontFamily.GenericSansSerif,12,FontStyle.Bold),Brushes.Black,startX + 30,(int)height_final);
// A zero w[9] means the default width set is in use. In that case, and only when the overall and
// invoice balances differ, the summary uses fixed x positions 280, 400 and 600. Otherwise it
// follows the column edges.
int x2=startX;sf.Alignment=StringAlignment.Far;if((int)w[9]==(int)0 && (!(string.Equals(this.billPage.TxtOverallPatBalance.Text,this.billPage.TxtOldPatBalance.Text))|| !(string.Equals(this.billPage.TxtOldInsBalance.Text,this.billPage.TxtOverallInsBalance.Text))))
{g.DrawString("Invoice Balance:",font,Brushes.Black,startX + 200,(int)height_final,sf);
if(hasIns)g.DrawString(new StringBuilder().Append("Insurance: ").Append(this.billPage.TxtOldInsBalance.Text).ToString(),font,Brushes.Black,400,(int)height_final,sf);
g.DrawString(new StringBuilder().Append("Patient: ").Append(this.billPage.TxtOldPatBalance.Text).ToString(),font,Brushes.Black,600,(int)height_final,sf);
height_final+=15;
g.DrawString("Previous Balance:",font,Brushes.Black,startX + 200,(int)height_final,sf);
g.DrawString("Overall Balance:",has_font,Brushes.Black,startX + 200,(int)(height_final + 15),sf);if(hasIns){
// The previous balance is derived as overall minus invoice balance: overall 150.00 and invoice
// 40.00 print 110.00.
g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(this.billPage.TxtOverallInsBalance.Text) - NORMETOAdmin.getMoneyValue(this.billPage.TxtOldInsBalance.Text),false)).ToString(),font,Brushes.Black,400,(int)height_final,sf);
g.DrawString(this.billPage.TxtOverallInsBalance.Text,has_font,Brushes.Black,400,(int)(height_final + 15),sf);}
g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(this.billPage.TxtOverallPatBalance.Text) - NORMETOAdmin.getMoneyValue(this.billPage.TxtOldPatBalance.Text),false)).ToString(),font,Brushes.Black,600,(int)height_final,sf);
g.DrawString(this.billPage.TxtOverallPatBalance.Text,has_font,Brushes.Black,600,(int)(height_final + 15),sf);
height_final+=30;
}else {for(int d=0;d<w.Length;d++){if((int)w[d]!=(int)0){x2+=w[d];switch (d){case (int)2:	
g.DrawString("Invoice Balance:",font,Brushes.Black,x2,(int)height_final,sf);
break;case (int)5:	
g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(total,false)).ToString(),font,Brushes.Black,x2,(int)height_final,sf);
break;case (int)8:	
g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(totalIns,false)).ToString(),font,Brushes.Black,x2,(int)height_final,sf);
break;case (int)9:	
g.DrawString(this.billPage.TxtOldInsBalance.Text,font,Brushes.Black,x2,(int)height_final,sf);
break;case (int)10:	
g.DrawString(this.billPage.TxtOldPatBalance.Text,font,Brushes.Black,x2,(int)height_final,sf);
// The previous and overall lines are added only when the invoice is not a quote (or there is none)
// and one of the balances changed.
break;}}}x2=startX;height_final+=20;if((!((this.billPage.current_Invoice!=null)) || !((this.billPage.current_Invoice.isQuote)))&& (!(string.Equals(this.billPage.TxtOverallPatBalance.Text,this.billPage.TxtOldPatBalance.Text))|| !(string.Equals(this.billPage.TxtOldInsBalance.Text,this.billPage.TxtOverallInsBalance.Text))))
{for(int c=0;c<w.Length;c++){x2+=w[c];if((int)w[c]!=(int)0){if((int)c==(int)2)
{g.DrawString("Previous Balance:",font,Brushes.Black,x2,(int)height_final,sf);
g.DrawString("Overall Balance:",has_font,Brushes.Black,x2,(int)(height_final + 15),sf);
}else if((int)c==(int)9)
{g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(this.billPage.TxtOverallInsBalance.Text) - NORMETOAdmin.getMoneyValue(this.billPage.TxtOldInsBalance.Text),false)).ToString(),font,Brushes.Black,x2,(int)height_final,sf);
g.DrawString(this.billPage.TxtOverallInsBalance.Text,has_font,Brushes.Black,x2,(int)(height_final + 15),sf);
}else if((int)c==(int)10)
{g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(this.billPage.TxtOverallPatBalance.Text) - NORMETOAdmin.getMoneyValue(this.billPage.TxtOldPatBalance.Text),false)).ToString(),font,Brushes.Black,x2,(int)height_final,sf);
g.DrawString(this.billPage.TxtOverallPatBalance.Text,has_font,Brushes.Black,x2,(int)(height_final + 15),sf);
}}}height_final+=30;}}g.DrawLine(Pens.Black,startX,(int)height_final,740,(int)height_final);}else if(this.billPage.RdoViewRow.Checked){int[] w={80,80,240,0,180,80};int startX=80;int x=80;x+=3;
// The row view uses fixed widths that sum to 660, so the table runs from 80 to 740, matching the
// rule lines drawn under it.
g.FillRectangle(Brushes.Gainsboro,startX,(int)height_dg,660,20);
g.DrawString("Bill Code",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,x + 3,(int)height_dg + 2);
x+=w[(int)0];g.DrawString("Proc Code",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,x,(int)height_dg + 2);
x+=w[(int)1];g.DrawString("Description",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,x,(int)height_dg + 2);
x+=w[(int)2];x+=w[(int)3];g.DrawString("Insurance",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,x,(int)height_dg + 2);
x+=w[(int)4];g.DrawString("Amount",new Font(FontFamily.GenericSerif,10,FontStyle.Bold),Brushes.Black,x,(int)height_dg + 2);
// Red rows undo their topX step, so unlike the column view they leave no blank line. A row past
// 1000 saves the resume index and ends the page.
x+=w[(int)5];height_final=height_dg;int topX=0;for(int a=0;a + Print_page<len;a++){height_final=height_dg + 20 + (topX * 15);topX++;if(height_final>1000){Print_page=Print_page+a;e.HasMorePages=true;return(height_final + 20 - height_dg);}x=startX;
// The last column is right-aligned and x is not advanced past it. Alignment is reset to Near
// afterwards so the next row's first cells start left-aligned.
ListViewItem item6=this.billPage.ListView2.Items[a + Print_page];if((item6.ForeColor.Equals(Color.Red))){topX+=-1;}else{for(int b=0;b<w.Length;b++){g.DrawRectangle(Pens.Gainsboro,new Rectangle(x,(int)height_final,w[b],15));if((int)(w.Length - 1)==(int)b)sf.Alignment=StringAlignment.Far;string itemVal=item6.SubItems[b].Text ;if(this.billPage.c.hideFrameUPC && itemVal.IndexOf("UPC:")>0)itemVal=itemVal.Substring(0,itemVal.IndexOf("UPC:")-1);g.DrawString(itemVal,
font,Brushes.Black,new RectangleF(x + 3,(int)height_final + 2,w[b] - 3,13),sf);
// As in the column view, a total block that would fall below 950 moves to the next page by setting
// the cursor to len.
if((int)(w.Length - 1)==(int)b)sf.Alignment=StringAlignment.Near;else x+=w[b];}}}height_final+=20;if(height_final>950){Print_page=len;e.HasMorePages=true;return(height_final + 20 - height_dg);}g.DrawLine(Pens.Black,startX,(int)height_final,740,(int)height_final);height_final+=5;
g.DrawString("Balance",new Font(FontFamily.GenericSansSerif,12,FontStyle.Bold),Brushes.Black,startX + 30,(int)height_final);
sf.Alignment=StringAlignment.Far;g.DrawString("Invoice Balance:",font,Brushes.Black,startX + 200,(int)height_final,sf);
if(hasIns)g.DrawString(new StringBuilder().Append("Insurance: ").Append(this.billPage.TxtOldInsBalance.Text).ToString(),font,Brushes.Black,400,(int)height_final,sf);
g.DrawString(new StringBuilder().Append("Patient: ").Append(this.billPage.TxtOldPatBalance.Text).ToString(),font,Brushes.Black,600,(int)height_final,sf);
// The same quote and changed-balance test as the column view decides whether the previous and
// overall lines are printed.
height_final+=20;if((!((this.billPage.current_Invoice!=null)) || !((this.billPage.current_Invoice.isQuote)))&& (!(string.Equals(this.billPage.TxtOverallPatBalance.Text,this.billPage.TxtOldPatBalance.Text))|| !(string.Equals(this.billPage.TxtOldInsBalance.Text,this.billPage.TxtOverallInsBalance.Text))))
{g.DrawString("Previous Balance:",font,Brushes.Black,startX + 200,(int)height_final,sf);
g.DrawString("Overall Balance:",has_font,Brushes.Black,startX + 200,(int)(height_final + 15),sf);if(hasIns){
g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(this.billPage.TxtOverallInsBalance.Text) - NORMETOAdmin.getMoneyValue(this.billPage.TxtOldInsBalance.Text),false)).ToString(),font,Brushes.Black,400,(int)height_final,sf);
g.DrawString(this.billPage.TxtOverallInsBalance.Text,has_font,Brushes.Black,400,(int)(height_final + 15),sf);
}
g.DrawString(new StringBuilder().Append(CBU.currency_symbol).Append(NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(this.billPage.TxtOverallPatBalance.Text) - NORMETOAdmin.getMoneyValue(this.billPage.TxtOldPatBalance.Text),false)).ToString(),font,Brushes.Black,600,(int)height_final,sf);
g.DrawString(this.billPage.TxtOverallPatBalance.Text,has_font,Brushes.Black,600,(int)(height_final + 15),sf);
height_final+=30;}
g.DrawLine(Pens.Black,startX,(int)height_final,740,(int)height_final);
}Print_page=0;return(height_final + 20 - height_dg);}private void printFooter(String footer,float height,PrintPageEventArgs e,Graphics g){int maxBottom=e.PageSettings.Bounds.Height - 50;Font font=new Font(FontFamily.GenericSansSerif,7);Invoice_View invV=admin.getInvoiceView(this.billPage.getLocationID());if((invV.fonts!=null && invV.fonts.Length>=3 && invV.fonts[2]!=null))font=invV.fonts[2];float footer_height=g.MeasureString(footer,font,new SizeF(600,800)).Height;if(this.billPage.footer_line>0 || height+footer_height>maxBottom){int numberOfLines=(int)((maxBottom - height) / 12.22);
// Footer paging is used once a footer has started across pages or it would run past 50 points
// above the page bottom. Lines are counted at 12.22 points each: a maxBottom of 1050 and a height
// of 805 allow 245 / 12.22, which truncates to 20 lines.
string current="";TextBox textbx=new TextBox();
textbx.Width=600;
textbx.Text=footer;
// TextBox.Lines splits the footer at its line breaks, so each entry is one source line rather than
// one wrapped printed line.
String[] lines=textbx.Lines;
// Only the window from footer_line up to numberOfLines further, capped at the array length, is
// copied into the text drawn on this page.
if(this.billPage.footer_line<lines.Length && this.billPage.footer_line<this.billPage.footer_line+numberOfLines){for(int i=this.billPage.footer_line;i<this.billPage.footer_line + numberOfLines && i<lines.Length;i++)
{String val=NORMETOArray.getItemAtIndex(lines,i);if(val!=null)current+=val+"\r\n";}}
g.DrawString(current,font,Brushes.Black,new RectangleF(100,height,600,maxBottom - height));
this.billPage.footer_line+=numberOfLines;
// billPage.footer_line keeps the position between pages. The large cursor value sends the next
// call into the continuation branch, whose bill-code loop starts past every row, so only the
// remaining footer lines follow.
if(this.billPage.footer_line<lines.Length){Print_page=100000;e.HasMorePages=true;}
}else {g.DrawString(footer,font,Brushes.Black,new RectangleF(100,height,600,maxBottom - height));
}}protected override void setLandscape(PrintPageEventArgs e){this.landscape=e.PageSettings.Landscape=e.PageSettings.PrinterSettings.DefaultPageSettings.Landscape=copiesPerSheet>1;}}}
