/*
 * Records one inventory change: its type, signed quantity, product class, dates, employee, and the
 * invoice and invoice line it came from. The purchase invoice and cost are kept in the xml string
 * under keys a and b. For sales, the sale price is read from the linked invoice line and cached.
 * Type codes index the types names, and higher codes fall through to internalTypes.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class InventoryTrans
	{
		public int id;
		public InventoryTransType type;
		public DateTime changeDate;
		private DateTime effectiveDate;
		private InventoryClass upc;
		public int empid;
		private int quantity;
		private string notes;
		public int invoiceid;
		public int transid;
		public string xml;
		public int acctid;
		public string PurchasedInvoice {
			get { return CNIcomponent.getStrFromXML(xml, "a"); }
			set { xml = CNIcomponent.updateXML(xml, "a", value); }
		}

		/// <summary>
		/// With no xml, the cost falls back to the class purchase price; otherwise it comes from
		/// xml key b.
		/// </summary>
		public long PurchasedCost {
			get { 
				if(String.IsNullOrEmpty(xml) && upc != null)
					return upc.pprice;
				else
					return CNIcomponent.getLongFromXML(xml, "b"); 
			}
			set { xml = CNIcomponent.updateXML(xml, "b", value.ToString()); }
		}

		public string SalePrice {
			get {
				long sp = SalePriceLong;
				if(sp == 0)
					return "";
				else
					return NORMETOAdmin.displayMoney(sp, false);
			}
		}
		long? _sprice;
		/// <summary>
		/// The first computed value is cached in _sprice. Returns to the manufacturer, corrections
		/// and removals are priced at PurchasedCost without caching. A sale loads its invoice and
		/// uses the matching line's Total minus its discount. An unmatched sale or any other type
		/// caches 0, which SalePrice shows as empty text.
		/// </summary>
		public long SalePriceLong {
			get {
				if(_sprice != null)
					return _sprice.Value;
				else if(type.Equals(InventoryTransType.ReturnToManufacturer) ||
						type.Equals(InventoryTransType.CorrectionOrFixError) ||
						type.Equals(InventoryTransType.RemoveItems)) {
					return PurchasedCost;
				} else if(type.Equals(InventoryTransType.Sold)) {

					List<AuditLog_RecordAction.AddWrapper> trackers;
					var invoice = NORMETOAdmin.Admin.getInvoiceWithTrans(invoiceid, out trackers);

					if(invoice != null && invoice.trans != null && invoice.trans.Count > 0) {
						foreach(var item in invoice.trans) {
							if(item.transid.Equals(transid)) {
								_sprice = item.Total - item.get_Disc();
								return _sprice.Value;
							}
						}
					}
					_sprice = 0;
					return 0;
				}
				_sprice = 0;
				return 0;
			}
		}
		public string getXML() { return xml; }
		public void setXML(string xml) { this.xml = xml; }

		private List<InventoryObject> items;
		public List<InventoryObject> Items {
			get {
				return items;
			}
			set {
				items = value;
			}
		}

		public DateTime EffectiveDate {
			get { return effectiveDate; }
			set { effectiveDate = value; }
		}

		public string Notes {
			get { return notes; }
			set { notes = value; }
		}

		public InventoryClass InventoryClassItem {
			get { return upc; }
			set { upc = value; }
		}

		public int Quantity {
			get { return quantity; }
			set { quantity = value; }
		}

		public static string[] types = { "", "Restock", "Sold", "Remove Item(s)",
			"Return to Manufacturer", "Correction/Fix Error", "Customer Return" };
		public static string[] internalTypes = { "Void Invoice", "Unvoid Invoice",
			"Void Transaction", "Unvoid Transaction"};
		public string TransType {
			get {

				// Codes below types.Length (7) index types. Codes 7 to 10 map to internalTypes
				// with 7 subtracted, e.g. 8 gives internalTypes[1]. Higher codes give empty text.
				if((int)type < types.Length)
					return types[(int)type];
				else if((int)type <= 10)
					return internalTypes[(int)type - types.Length];
				else
					return "";
			}
		}

		public DateTime ChangeDate {
			get { return changeDate; }
			set { changeDate = value; }
		}

		public int EmployeeID {
			get { return empid; }
		}

		public int ItemCount {
			get {
				if(items == null)
					return 0;
				return items.Count;
			}
		}

		public int Acctid {
			get {
				return acctid;
			}
			set {
				acctid = value;
			}
		}

		public int InvoiceId {
			get {
				return invoiceid;
			}
			set {
				invoiceid = value;
			}
		}
		public string InvoiceIdStr {
			get {
				if(invoiceid > 0)
					return invoiceid + "";
				return string.Empty;
			}
		}

		/// <summary>
		/// Leaves invoiceid and transid at 0.
		/// </summary>
		public InventoryTrans(int invTransID, int quantity, InventoryClass upc,
							InventoryTransType type, DateTime changeDate,
							DateTime effectiveDate, int empid, string notes)
			: this(invTransID, quantity, upc, type, changeDate, effectiveDate, empid, notes, 0, 0) {
		}

		public InventoryTrans(int invTransID, int quantity, InventoryClass upc,
							InventoryTransType type, DateTime changeDate,
							DateTime effectiveDate, int empid, string notes, int invoiceid, int transid) {
			this.id = invTransID;
			this.type = type;
			this.quantity = quantity;
			this.changeDate = changeDate;
			this.upc = upc;
			this.empid = empid;
			this.effectiveDate = effectiveDate;
			this.empid = empid;
			this.notes = notes;
			this.invoiceid = invoiceid;
			this.transid = transid;
			// Items always starts as an empty list, though the setter may later replace it with
			// null, which ItemCount treats as 0.
			this.items = new List<InventoryObject>();
		}

		public string getType() {
			if((int)type > types.Length - 1)
				return String.Empty;
			return types[(int)type];
		}

		/// <summary>
		/// Reverse of getType(): returns the index of the matching name, or 0 when none matches.
		/// </summary>
		public static int getType(string type) {
			for(int ctr = 0; ctr < types.Length; ctr++) {
				if(type == types[ctr])
					return ctr;
			}
			return 0;
		}
	}
}
