/*
 * Turns inventory transactions into one record per unit and summarizes those records for display
 * and statistics. convert2Items groups transactions by resolved UPC. wrapTransactions then sorts
 * each group by effective date, creates one wrapper per unit added, and pairs later removals with
 * the oldest unpaired units first. The ToDataTable overloads read each wrapper's purchase and sale
 * transactions to fill grid rows: one row per unit, or one averaged row per UPC after
 * seperateByUpc groups the wrappers. The calculateStats overloads instead sum stats from each
 * wrapper's transList, and nested comparers with cached instances order wrappers for sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class InventoryItemWrapper
	{
		public List<TransWrapper> transList; // transactions related to the InventoryClass item. doesn't implement distinct inventory items
		public InventoryTrans purchaseTransaction; // if the item was acquired as result of a purchase (order or return)
		public InventoryTrans saleTransaction; // if the item was sold
		public InventoryClass itemClass; // the InventoryClass (only the default items List from base class, not of individual items)

		/// <summary>
		/// Returns empty stats when the item or its class is null. Quantity and reorder level come
		/// from the class for locid. Money and sold counts are summed field by field from each
		/// TransWrapper. Margin is profit over amount total as a percent, e.g. profit 250 on
		/// amt_tot 1000 gives 25.
		/// </summary>
		public static InventoryStats calculateStats(InventoryItemWrapper item, int locid) {
			InventoryStats stats = new InventoryStats();
			if(item == null)
				return stats;
			if(item.itemClass == null)
				return stats;
			long totalProfits = 0; // the total profits from all items
			stats.quantAvail = item.itemClass.getQuant(locid);
			stats.reOrder = item.itemClass.getReorder(locid);
			if(ValneVo.NotNullOrEmpty(item.transList)) {
				foreach(TransWrapper wrap in item.transList) {
					// totalProfits is never changed in this loop, so every TransWrapper receives 0
					// as its total.
					InventoryStats temp_stats = wrap.calculateStats(item.itemClass, totalProfits);
					stats.amt_tot += temp_stats.amt_tot;
					stats.pat_tot += temp_stats.pat_tot;
					stats.ins_tot += temp_stats.ins_tot;
					stats.cost += temp_stats.cost;
					stats.profit += temp_stats.profit;
					stats.quantSold += temp_stats.quantSold;
				}
			}
			if(stats.amt_tot != 0)
				stats.margin = ((double)stats.profit / (double)stats.amt_tot) * 100;
			else
				stats.margin = 0;
			stats.percentTotal = ((double)stats.profit / (double)totalProfits) * 100;
			return stats;
		}

		/// <summary>
		/// Copies the list to an array and delegates to the array overload.
		/// </summary>
		public static InventoryStats calculateStats(List<InventoryItemWrapper> items, int locid) {
			return calculateStats(items.ToArray(), locid);
		}

		/// <summary>
		/// Adds up each wrapper's instance stats for locid through addStats, passing 0 as the total
		/// profit; an empty array yields fresh stats.
		/// </summary>
		public static InventoryStats calculateStats(InventoryItemWrapper[] items, int locid) {
			InventoryStats stats = new InventoryStats();
			foreach(InventoryItemWrapper wrap in items) {
				InventoryStats s = wrap.calculateStats(locid, 0);
				stats.addStats(s);
			}
			return stats;
		}

		/// <summary>
		/// Expects all transactions to share one UPC, as convert2Items supplies. Sorting by
		/// EffectiveDate first matters: removals are matched against units in the order they were
		/// added, so the earliest unsold unit is consumed first.
		/// </summary>
		private static List<InventoryItemWrapper> wrapTransactions(List<InventoryTrans> transOfSameUpc) {
			List<InventoryItemWrapper> items = new List<InventoryItemWrapper>();
			ValneVo.Sort<InventoryTrans>(ref transOfSameUpc, new ComparerClasses.CompareDate());
			foreach(InventoryTrans trans in transOfSameUpc) {
				// Stock-adding types produce Quantity wrappers, each holding this transaction as
				// its purchase; a zero or negative Quantity adds none.
				if(trans.type.Equals(InventoryTransType.Restock) ||
					trans.type.Equals(InventoryTransType.CustomerReturn) ||
					trans.type.Equals(InventoryTransType.CorrectionOrFixError)) {
					for(int ctr = 0; ctr < trans.Quantity; ctr++) {
						InventoryItemWrapper wrap = new InventoryItemWrapper(trans.InventoryClassItem);
						wrap.purchaseTransaction = trans;
						// When the transaction has no class, the class is resolved per unit from
						// the matching entry of Items by its type, falling back to converting the
						// entry itself; units beyond Items.Count keep a null class.
						if(wrap.itemClass == null)
							if(trans.Items != null && trans.Items.Count > ctr) {
								switch(trans.Items[ctr].Type) {
									case InventoryItemType.Misc:
										wrap.itemClass = NORMETOAdmin.Admin.getInventoryClass(trans.Items[ctr].UpcNum);
										break;
									case InventoryItemType.Frame:
										// Frames are looked up by UPC text first, then through
										// getFrameFromUPCCD if that finds nothing.
										wrap.itemClass = NORMETOAdmin.Admin.getFrame(trans.Items[ctr].UpcNum + "", true);
										if(wrap.itemClass == null)
											wrap.itemClass = NORMETOAdmin.Admin.getFrameFromUPCCD(trans.Items[ctr].UpcNum);
										break;
									case InventoryItemType.Contact:
										wrap.itemClass = NORMETOAdmin.Admin.getInventoryClass(trans.Items[ctr].UpcNum);
										break;
								}
								if(wrap.itemClass == null)
									wrap.itemClass = InventoryClass.convertFrom(trans.Items[ctr]);
							}
						items.Add(wrap);
					}
				}
				// Stock-removing types carry a negative Quantity, so the loop runs its absolute
				// value. For example, a Restock of 3 followed by a Sold of -2 leaves two wrappers
				// holding both transactions and one holding only a purchase.
				if(trans.type.Equals(InventoryTransType.RemoveItems) ||
					trans.type.Equals(InventoryTransType.ReturnToManufacturer) ||
					trans.type.Equals(InventoryTransType.Sold)) {
					for(int ctr = 0; ctr < (trans.Quantity * -1); ctr++) {
						bool assigned = false;
						// Scans in insertion order, so the first wrapper without a sale, which is
						// the oldest by date, receives this transaction.
						foreach(InventoryItemWrapper wrapper in items) {
							if(wrapper.saleTransaction != null)
								continue;
							wrapper.saleTransaction = trans;
							assigned = true;
							break;
						}
						// With no unpaired unit left, a sale-only wrapper is added, and its class
						// is resolved the same way as above.
						if(!assigned) {
							InventoryItemWrapper wrap = new InventoryItemWrapper(trans.InventoryClassItem);
							wrap.saleTransaction = trans;
							if(wrap.itemClass == null)
								if(trans.Items != null && trans.Items.Count > ctr) {
									switch(trans.Items[ctr].Type) {
										case InventoryItemType.Misc:
											wrap.itemClass = NORMETOAdmin.Admin.getInventoryClass(trans.Items[ctr].UpcNum);
											break;
										case InventoryItemType.Frame:
											wrap.itemClass = NORMETOAdmin.Admin.getFrame(trans.Items[ctr].UpcNum + "", true);
											break;
										case InventoryItemType.Contact:
											wrap.itemClass = NORMETOAdmin.Admin.getInventoryClass(trans.Items[ctr].UpcNum);
											break;
									}
									if(wrap.itemClass == null)
										wrap.itemClass = InventoryClass.convertFrom(trans.Items[ctr]);
								}
							items.Add(wrap);
						}

					}
				}
			}
			return items;
		}

		/// <summary>
		/// Builds one row per UPC key, averaging over that key's wrappers. Prices are in cents:
		/// purchases of 1000 and 1501 give 2501 / 2 = 1250 by integer division, then 12.50,
		/// formatted as currency with two decimals.
		/// </summary>
		public static DataTable ToDataTable(Dictionary<long, List<InventoryItemWrapper>> items) {
			DataTable dt = new DataTable();
			dt.Columns.Add(new DataColumn("itemObject", typeof(List<InventoryItemWrapper>)));
			dt.Columns.Add(new DataColumn("AvgPurchasePrice"));
			dt.Columns.Add(new DataColumn("UpcNum"));
			dt.Columns.Add(new DataColumn("NumSales", typeof(int)));
			dt.Columns.Add(new DataColumn("ItemName"));
			dt.Columns.Add(new DataColumn("AvgSalePrice"));
			dt.Columns.Add(new DataColumn("AvgProfit"));
			dt.Columns.Add(new DataColumn("ProfitPercent"));
			dt.Columns.Add(new DataColumn("AvgShelfDays", typeof(int)));
			dt.Columns.Add(new DataColumn("Type", typeof(InventoryItemType)));

			foreach(long upc in items.Keys) {
				DataRow row = dt.NewRow();
				int purchaseCt = 0;
				long totalPurchase = 0;
				long totalSale = 0;
				int saleCt = 0;
				int totalShelfDays = 0;
				long totalProfitSum = 0;

				List<InventoryItemWrapper> wrappers;
				if(items.TryGetValue(upc, out wrappers)) {
					row["itemObject"] = wrappers;
					foreach(InventoryItemWrapper wrapper in wrappers) {
						List<AuditLog_RecordAction.AddWrapper> trackers = null;
						// Unsold units count shelf days up to today.
						System.DateTime saleDate = DateTime.Today;
						if(wrapper.purchaseTransaction != null) {
							totalPurchase += wrapper.purchaseTransaction.PurchasedCost;
							purchaseCt++;
							if(wrapper.saleTransaction != null)
								saleDate = wrapper.saleTransaction.EffectiveDate;
							// Shelf days are the helper's day split count minus one. Only units
							// with a purchase contribute, so the average later divides by
							// purchaseCt.
							totalShelfDays += DateTimeHelpers.splitDateTimeStartEndByDay(wrapper.purchaseTransaction.EffectiveDate, saleDate).Count - 1;
						}
						// Name, UPC and type are overwritten for each wrapper, so the last wrapper
						// with a class decides the row's values.
						if(wrapper.itemClass != null) {
							row["ItemName"] = wrapper.itemClass.Name;
							row["UpcNum"] = wrapper.itemClass.UpcNum;
							row["Type"] = wrapper.itemClass.itemType;
						}
						// RemoveItems removals are not counted as sales: they add nothing to sale
						// totals, sale count or profit.
						if(wrapper.saleTransaction != null
							&& wrapper.saleTransaction.type != InventoryTransType.RemoveItems) {
							totalSale += wrapper.saleTransaction.SalePriceLong;
							saleCt++;
						}
						if(wrapper.purchaseTransaction != null
							&& wrapper.saleTransaction != null
							&& wrapper.saleTransaction.type != InventoryTransType.RemoveItems) {
							totalProfitSum += (wrapper.saleTransaction.SalePriceLong - wrapper.purchaseTransaction.PurchasedCost);
						}
						AuditLog_RecordAction.convertAndAdd2(trackers, NORMETOAdmin.DataActionType.View,
						"Displaying", "combined details in Grid");

					}
					string format = "C2";
					if(purchaseCt > 0) {
						row["AvgPurchasePrice"] = (totalPurchase / purchaseCt / (double)100).ToString(format);
						row["AvgShelfDays"] = ((totalShelfDays / purchaseCt));
					}
					if(saleCt > 0)
						row["AvgSalePrice"] = (totalSale / saleCt / (double)100).ToString(format);
					row["NumSales"] = saleCt;
					// Both averages use integer division before becoming double, so profit is the
					// difference of truncated averages. For example, an average sale of 2000 and
					// an average purchase of 1250 give 750, shown as 7.50 and a 37.5 percent
					// profit.
					if(purchaseCt > 0 && saleCt > 0) {
						double avgSale = totalSale / saleCt;
						double avgPurchase = totalPurchase / purchaseCt;
						double avgProfit = avgSale - avgPurchase;
						row["AvgProfit"] = ((double)avgProfit / (double)100).ToString(format);
						row["ProfitPercent"] = NORMETOAdmin.displayPercentage(avgProfit / avgSale * 100);
					}
				}
				// A row is added for every key, even when its value columns stay empty.
				dt.Rows.Add(row);
			}
			return dt;
		}

		/// <summary>
		/// Builds one row per wrapper with its own purchase, sale, shelf days and profit. Unlike
		/// the grouped table, RemoveItems removals fill the sale columns and profit here.
		/// </summary>
		public static DataTable ToDataTable(List<InventoryItemWrapper> items) {
			DataTable dt = new DataTable();
			dt.Columns.Add(new DataColumn("itemObject", typeof(InventoryItemWrapper)));
			dt.Columns.Add(new DataColumn("PurchaseDate", typeof(DateTime)));
			dt.Columns.Add(new DataColumn("PurchasePrice"));
			dt.Columns.Add(new DataColumn("PurchaseType"));
			dt.Columns.Add(new DataColumn("UpcNum"));
			dt.Columns.Add(new DataColumn("ItemName"));
			dt.Columns.Add(new DataColumn("SaleDate", typeof(DateTime)));
			dt.Columns.Add(new DataColumn("SalePrice"));
			dt.Columns.Add(new DataColumn("SaleType"));
			dt.Columns.Add(new DataColumn("Profit"));
			dt.Columns.Add(new DataColumn("ShelfDays"));
			dt.Columns.Add(new DataColumn("Type", typeof(InventoryItemType)));

			foreach(InventoryItemWrapper wrapper in items) {
				List<AuditLog_RecordAction.AddWrapper> trackers = null;
				DataRow row = dt.NewRow();
				row["itemObject"] = wrapper;
				System.DateTime saleDate = DateTime.Today;
				if(wrapper.purchaseTransaction != null) {
					row["PurchaseDate"] = wrapper.purchaseTransaction.EffectiveDate.ToShortDateString();
					row["PurchasePrice"] = NORMETOAdmin.displayMoney(wrapper.purchaseTransaction.PurchasedCost, false);
					row["PurchaseType"] = wrapper.purchaseTransaction.TransType;
					if(wrapper.saleTransaction != null)
						saleDate = wrapper.saleTransaction.EffectiveDate;
					row["ShelfDays"] = DateTimeHelpers.splitDateTimeStartEndByDay(wrapper.purchaseTransaction.EffectiveDate, saleDate).Count - 1;
				}
				if(wrapper.itemClass != null) {
					row["ItemName"] = wrapper.itemClass.Name;
					row["UpcNum"] = wrapper.itemClass.UpcNum;
					row["Type"] = wrapper.itemClass.itemType;
				}
				if(wrapper.saleTransaction != null) {
					row["SaleDate"] = wrapper.saleTransaction.EffectiveDate.ToShortDateString();
					row["SalePrice"] = NORMETOAdmin.displayMoney(wrapper.saleTransaction.SalePriceLong, false);
					row["SaleType"] = wrapper.saleTransaction.TransType;
				}
				if(wrapper.purchaseTransaction != null
					&& wrapper.saleTransaction != null) {

					// Profit is sale price minus purchase cost in cents, shown only when both
					// transactions exist.
					row["Profit"] = NORMETOAdmin.displayMoney((wrapper.saleTransaction.SalePriceLong - wrapper.purchaseTransaction.PurchasedCost), false);
				}
				AuditLog_RecordAction.convertAndAdd2(trackers, NORMETOAdmin.DataActionType.View,
						"Displaying", "combined details in Grid");

				dt.Rows.Add(row);
			}
			return dt;
		}

		/// <summary>
		/// Grouping by UPC first keeps removals from being matched to units of another product;
		/// transactions whose UPC cannot be resolved are dropped.
		/// </summary>
		public static List<InventoryItemWrapper> convert2Items(List<InventoryTrans> transactionList) {
			List<InventoryItemWrapper> items = new List<InventoryItemWrapper>();
			Dictionary<long, List<InventoryTrans>> dic = seperateByUpc(transactionList);
			List<InventoryTrans> list;
			foreach(long upc in dic.Keys) {
				if(dic.TryGetValue(upc, out list)) {
					items.AddRange(wrapTransactions(list));
				}
			}
			return items;
		}

		/// <summary>
		/// Wrappers that are null or lack a class are skipped; the rest are grouped under their
		/// class UPC in encounter order.
		/// </summary>
		public static Dictionary<long, List<InventoryItemWrapper>> seperateByUpc(List<InventoryItemWrapper> transactionList) {
			Dictionary<long, List<InventoryItemWrapper>> dic = new Dictionary<long, List<InventoryItemWrapper>>();
			foreach(InventoryItemWrapper wrapper in transactionList) {
				long? _upc = null;
				if(wrapper != null && wrapper.itemClass != null)
					_upc = wrapper.itemClass.UpcNum;

				if(_upc != null) {
					if(!dic.ContainsKey(_upc.Value))
						dic.Add(_upc.Value, new List<InventoryItemWrapper>());
					List<InventoryItemWrapper> list;
					if(dic.TryGetValue(_upc.Value, out list))
						list.Add(wrapper);
				}
			}
			return dic;
		}

		/// <summary>
		/// Resolves each transaction's UPC from its class, else from its first item, else by
		/// loading the invoice and taking the UPC of the line whose transid matches, where the last
		/// match wins. Unresolved transactions are left out.
		/// </summary>
		private static Dictionary<long, List<InventoryTrans>> seperateByUpc(List<InventoryTrans> transactionList) {
			Dictionary<long, List<InventoryTrans>> dic = new Dictionary<long, List<InventoryTrans>>();
			foreach(InventoryTrans trans in transactionList) {
				long? _upc = null;
				if(trans != null && trans.InventoryClassItem != null)
					_upc = trans.InventoryClassItem.UpcNum;
				else if(trans != null && trans.Items != null && trans.Items.Count > 0)
					_upc = trans.Items[0].UpcNum;
				else if(trans != null && trans.invoiceid > 2 && trans.transid > 0){
					List<AuditLog_RecordAction.AddWrapper> trackers;
					var invoice = NORMETOAdmin.Admin.getInvoiceWithTrans(trans.invoiceid, out trackers);
					if(invoice != null && invoice.trans != null) {
						foreach(var item in invoice.trans) {
							if(item.transid.Equals(trans.transid)) {
								_upc = item.getUPC();
							}
						}
					}
				}

				if(_upc != null) {
					if(!dic.ContainsKey(_upc.Value))
						dic.Add(_upc.Value, new List<InventoryTrans>());
					List<InventoryTrans> list;
					if(dic.TryGetValue(_upc.Value, out list))
						list.Add(trans);
				}
			}
			return dic;
		}

		public InventoryItemWrapper(long upc) {
			itemClass = new InventoryClass(upc);
		}

		public InventoryItemWrapper(InventoryClass item) {
			itemClass = item;
		}

		/// <summary>
		/// Starts transList with one TransWrapper for the first transaction; the other constructors
		/// leave transList null, which the stats methods treat as empty.
		/// </summary>
		public InventoryItemWrapper(InventoryClass item, Trans firstTrans) {
			itemClass = item;
			transList = new List<TransWrapper>();
			transList.Add(new TransWrapper(firstTrans));
		}

		/// <summary>
		/// Needs a non-null itemClass. Stats from each TransWrapper are merged with addStats, and
		/// null results are skipped. aveProfit divides all profits, returns included, by the count
		/// of non-return wrappers using integer division, e.g. 1000 over 3 gives 333. Zero sales
		/// leave aveProfit at its default.
		/// </summary>
		public InventoryStats calculateStats(int locid, long totalProfit) {
			InventoryStats stats = new InventoryStats();
			int numSales = 0;
			long totalNumProfits = 0;
			{ // initialize stats
				stats.quantAvail += itemClass.getQuant(locid);
				stats.reOrder += itemClass.getReorder(locid);
			}
			if(ValneVo.NotNullOrEmpty(transList)) {
				foreach(TransWrapper wrap in transList) {
					InventoryStats temp_stats = wrap.calculateStats(itemClass, totalProfit);
					if(temp_stats == null)
						continue;
					if(!wrap.isReturn)
						numSales++;
					stats.addStats(temp_stats);
					totalNumProfits += temp_stats.profit;
				}
			}
			if(numSales != 0)
				stats.aveProfit = totalNumProfits / numSales;
			stats.calculateMargin();
			return stats;
		}

		/// <summary>
		/// Sums each TransWrapper's total profit for this class; returns 0 when transList is null
		/// or empty.
		/// </summary>
		public long calculateTotalProfit() {
			long totalProfits = 0; // the total profits from all items
			if(ValneVo.NotNullOrEmpty(transList)) {
				foreach(TransWrapper wrap in transList) {
					totalProfits += wrap.calculateTotalProfit(itemClass);
				}
			}
			return totalProfits;
		}

		#region class comparers
		/// <summary>
		/// Every comparer dereferences itemClass on both sides, so each wrapper being sorted needs
		/// a class.
		/// </summary>
		public class ComparerClasses {
			/// <summary>
			/// Orders by cniframeid; CompareId_Frame below orders the same way.
			/// </summary>
			public class CompareId_Upc : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					return wrapA.itemClass.cniframeid.CompareTo(wrapB.itemClass.cniframeid);
				}
			}

			public class CompareId_Frame : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					return wrapA.itemClass.cniframeid.CompareTo(wrapB.itemClass.cniframeid);
				}
			}

			/// <summary>
			/// Orders by the class name; CompareName_Frame is identical.
			/// </summary>
			public class CompareName_Upc : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					return wrapA.itemClass.name.CompareTo(wrapB.itemClass.name);
				}
			}

			public class CompareName_Frame : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					return wrapA.itemClass.name.CompareTo(wrapB.itemClass.name);
				}
			}

			public class CompareUpc : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					return wrapA.itemClass.UpcNum.CompareTo(wrapB.itemClass.UpcNum);
				}
			}

			/// <summary>
			/// Orders transactions by EffectiveDate ascending; wrapTransactions relies on this for
			/// oldest-first matching.
			/// </summary>
			public class CompareDate : IComparer<InventoryTrans> {
				public int Compare(InventoryTrans wrapA, InventoryTrans wrapB) {
					return wrapA.EffectiveDate.CompareTo(wrapB.EffectiveDate);
				}
			}

			/// <summary>
			/// Orders by manufacturerType, then manid, then cniframeid; the Frame variant below
			/// uses the same keys.
			/// </summary>
			public class InventoryWrapperCompareAll_Upc : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					int result = wrapA.itemClass.manufacturerType.CompareTo(wrapB.itemClass.manufacturerType); // compares manufacturerTypes
					if(result != 0)
						return result;
					int man_result = wrapA.itemClass.manid.CompareTo(wrapB.itemClass.manid); // if manufacturerTypes are equal, compares manufacturers
					if(man_result != 0)
						return man_result;
					return wrapA.itemClass.cniframeid.CompareTo(wrapB.itemClass.cniframeid); // if manufacturers are equal, compares frameids
				}
			}

			public class InventoryItemWrapperCompareAll_Frame : IComparer<InventoryItemWrapper> {
				public int Compare(InventoryItemWrapper wrapA, InventoryItemWrapper wrapB) {
					int result = wrapA.itemClass.manufacturerType.CompareTo(wrapB.itemClass.manufacturerType); // compares manufacturerTypes
					if(result != 0)
						return result;
					int man_result = wrapA.itemClass.manid.CompareTo(wrapB.itemClass.manid); // if manufacturerTypes are equal, compares manufacturers
					if(man_result != 0)
						return man_result;
					return wrapA.itemClass.cniframeid.CompareTo(wrapB.itemClass.cniframeid); // if manufacturers are equal, compares frameids
				}
			}

		}

		[NonSerialized]
		static IComparer<InventoryItemWrapper> UpcComparer = null;
		/// <summary>
		/// Each comparer is created on first request, and the same instance is returned afterwards.
		/// </summary>
		public static IComparer<InventoryItemWrapper> CompareUpc() {
			if(UpcComparer == null)
				UpcComparer = new ComparerClasses.CompareUpc();
			return UpcComparer;
		}

		[NonSerialized]
		static IComparer<InventoryItemWrapper> AllUpcComparer = null;
		public static IComparer<InventoryItemWrapper> CompareAllUpc() {
			if(AllUpcComparer == null)
				AllUpcComparer = new ComparerClasses.InventoryWrapperCompareAll_Upc();
			return AllUpcComparer;
		}

		[NonSerialized]
		static IComparer<InventoryItemWrapper> AllFrameComparer = null;
		public static IComparer<InventoryItemWrapper> CompareAllFrame() {
			if(AllFrameComparer == null)
				AllFrameComparer = new ComparerClasses.InventoryItemWrapperCompareAll_Frame();
			return AllFrameComparer;
		}
		#endregion

	}
}
