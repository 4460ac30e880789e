/*
 * Shows a WPF window listing payments of types 0, 1 or 2 taken from invoices whose patient balance
 * is below zero, with each row bound to its payment object. A button inside a row opens
 * billPage_linkpay modally for that payment and its invoice. The constructor builds the rows
 * before it stores the invoice list and makes the window its own DataContext. If no rows result,
 * the window closes itself during construction and sets prematurelyClosed to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElteVel;
using normeto.libs;

namespace Callaren {
	public partial class billPage_PaymentsToLink:Window {
		private List<Invoice> Invoices;
		public List<ListViewItem> PaymentItems { get; set; }
		/// <summary>
		/// Set to true only by SetPaymentView when there is nothing to list.
		/// </summary>
		public bool prematurelyClosed;

		public billPage_PaymentsToLink(List<Invoice> invoices) {
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),"start"));
			InitializeComponent();
			Closed += new EventHandler(this_Closed);
			this.prematurelyClosed = false;
			SetPaymentView(invoices);
			Invoices = invoices;
			// Bindings read PaymentItems from the window itself, so the list must be built before
			// this point.
			DataContext = this;
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),"end"));
		}

		private void this_Closed(object sender,EventArgs e) {
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),""));
		}

		private void SetPaymentView(List<Invoice> invoices) {
			// Only invoices with a negative patient balance are kept: -25 qualifies, while 0 or 10
			// do not.
			invoices=invoices.Where(i=>i.pat_balance<0).ToList();
			this.PaymentItems=new List<ListViewItem>();
			foreach(var invoice in invoices) {
				var payments=invoice.pays.Where(p=>p.type==0
					||p.type==1
					||p.type==2);
				foreach(var payment in payments) {
					var Item=new ListViewItem();
					Item.DataContext=payment;
					Item.Content=new string[] {
						invoice.date.Value.ToShortDateString(),
						payment.day.Value.ToShortDateString(),
						payment.getDesc(),
						NORMETOAdmin.displayMoney(payment.pat_bal,false)
					};
					this.PaymentItems.Add(Item);
				}
			}
			// Close is called from inside the constructor, so callers need to check
			// prematurelyClosed before showing the window.
			if(this.PaymentItems.Count==0){
				this.prematurelyClosed=true;
				this.Close();
			}
		}

		private void Btn_SetLink_Click(object sender,RoutedEventArgs e) {
			var sendr=sender as UIElement;
			// The click comes from a control inside the row, so the code walks up to the
			// ListViewItem whose DataContext holds the TransP.
			sendr=WPF.FindAncestorOrSelf<ListViewItem>(sendr);
			if(sendr is ListViewItem) {
				var payment=((sendr as ListViewItem).DataContext as TransP);
				// The search covers the full, unfiltered invoice list and matches the payment's
				// invoiceid to each invoice number.
				var Inv=Invoices.FirstOrDefault(i=>i.invoice==payment.invoiceid);
				var win=new billPage_linkpay(Inv,Inv.pat_balance,payment);
				win.Focus();
				win.BringToFront();
				win.ShowDialog();
			}
		}

	}
}
