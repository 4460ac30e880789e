/*
 * Builds a per-manufacturer inventory report tree from item records and sales transactions, rolls
 * it up into statistics, and writes it to an Excel workbook through NPOI. populateManWrapList
 * creates one sorted InvManWrapper per manufacturer. For frames it adds collection wrappers
 * beneath each manufacturer, then item wrappers ordered by UPC, and attaches each matching
 * transaction to its item. Every lookup is a binary search, and a miss inserts at the searched
 * position using the comparer that search returned, so each list stays ordered for the next
 * search. Totals are computed by calculateTotalProfit and then calculateAllStats, and those stored
 * stats must exist before convertToDataTable reads them. convertToDataTable turns the tree into
 * one row per manufacturer, collection, series and transaction, with a parallel list of cell
 * styles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPOI.SS.UserModel;
using Export;
using normeto.libs;
using normeto.opti.utilities;
using ImportZenvedexUPCCD;

namespace normeto.libs {
	/// <summary>
	/// Node for one manufacturer in the report tree. When built with a list and a location ID, it
	/// is instead a container holding one location's manufacturer list for the multi-location
	/// workbook.
	/// </summary>
	public class InvManWrapper {
		#region Member Variables
		/// <summary>
		/// Set only by the type-and-manufacturer constructor. calculateStats takes the collection
		/// path only when this equals Frame, so a null value falls to the item path.
		/// </summary>
		public InventoryItemType? invType;
		/// <summary>
		/// The lookup comparers CompareAllFrame and CompareAllUpc read only this manufacturer's
		/// manid, type and name.
		/// </summary>
		public Manufacturer man;
		/// <summary>
		/// Used in Frame mode: this manufacturer's collections, kept sorted by collection name.
		/// </summary>
		public List<CollectionWrapper> collWrapList;
		/// <summary>
		/// Used outside Frame mode: items kept in UPC order.
		/// </summary>
		public List<InventoryItemWrapper> itemWrapList;
		/// <summary>
		/// Null until calculateStats runs; convertToDataTable reads it directly.
		/// </summary>
		public InventoryStats stats;
		/// <summary>
		/// Only the container form fills this list and locid; each entry is a manufacturer node for
		/// that location.
		/// </summary>
		public List<InvManWrapper> manWrapList;
		public int locid;
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves both child lists null, so a wrapper built this way cannot take children until a
		/// list is assigned.
		/// </summary>
		public InvManWrapper(int manid) {
			man = new Manufacturer(manid);
		}
		public InvManWrapper(string name) {
			man = new Manufacturer(name);
		}
		/// <summary>
		/// Creates only the item list. It also serves as a search probe, where the comparers read
		/// nothing but man.
		/// </summary>
		public InvManWrapper(Manufacturer man) {
			this.man = man;
			this.itemWrapList = new List<InventoryItemWrapper>();
		}
		/// <summary>
		/// Chooses the child list by mode: Frame gets collections, any other type gets items, and
		/// the other list stays null.
		/// </summary>
		public InvManWrapper(InventoryItemType invType, Manufacturer man) {
			this.invType = invType;
			this.man = man;
			if (invType.Equals(InventoryItemType.Frame)) {
				this.collWrapList = new List<CollectionWrapper>();
			} else {
				this.itemWrapList = new List<InventoryItemWrapper>();
			}
		}
		/// <summary>
		/// Holds one collection; getMatchingManWrap builds this as a Frame-mode search probe.
		/// </summary>
		public InvManWrapper(CollectionWrapper collWrap, Manufacturer man) {
			this.collWrapList = new List<CollectionWrapper>();
			this.collWrapList.Add(collWrap);
			this.man = man;
		}
		/// <summary>
		/// Copies the manufacturer fields of an item record so the wrapper can serve as a
		/// CompareAllUpc probe; no child lists are created.
		/// </summary>
		public InvManWrapper(InventoryClass item) {
			this.man = new Manufacturer();
			this.man.name = item.manufacturer;
			this.man.manid = item.manid;
			this.man.type = item.manufacturerType;
		}
		/// <summary>
		/// Container for one location, consumed by createExcelWbAllLocs.
		/// </summary>
		public InvManWrapper(List<InvManWrapper> manWrapList, int locid) {
			this.manWrapList = manWrapList;
			this.locid = locid;
		}
		#endregion

		#region Populate
		/// <summary>
		/// Convenience form with no employee or insurer filter; an empty list and 0 both mean
		/// accept all.
		/// </summary>
		public static void populateManWrapList(out List<InvManWrapper> manWrapList, out InventoryStats stats, InventoryItemType type, int locid, List<Manufacturer> manuList,  InventoryClass[] upcs, Trans[] trans, NORMETOAdmin admin, bool showDeleted) {
			populateManWrapList(out manWrapList, out stats, type, locid, manuList, upcs, trans, admin, showDeleted, new List<int>(),0);
		}
		/// <summary>
		/// upcs must be non-null, while manuList and trans may be null. A transaction passes only
		/// when each active filter matches: a non-zero locid against trans.locid, a non-empty empid
		/// against trans.optiid, and a non-zero insid against trans.insid.
		/// </summary>
		public static void populateManWrapList(out List<InvManWrapper> manWrapList, out InventoryStats stats, InventoryItemType type, int locid, List<Manufacturer> manuList,  InventoryClass[] upcs, Trans[] trans, NORMETOAdmin admin, bool showDeleted, List<int> empid, int insid) {
			// Out parameters must be assigned on every path; stats is replaced by the computed
			// totals at the end.
			stats = new InventoryStats();
			manWrapList = new List<InvManWrapper>();

			long totalProfit;
			int index;
			IComparer<InvManWrapper> comparer;

			InvManWrapper invManWrap;

			// Seeds a wrapper for every listed manufacturer first, so manufacturers with no items
			// or sales still get a row.
			if (ValneVo.NotNullOrEmpty(manuList)) {
				foreach (Manufacturer man in manuList) {
					index = 0;
					comparer = null;
					// index and comparer come back from the binary search. On a miss index holds
					// the bitwise complement of the insertion point. On an empty list it stays 0
					// and the comparer stays null.
					invManWrap = getMatchingManWrap(type, manWrapList, man, ref index, out comparer);
					if (invManWrap == null) {
						invManWrap = new InvManWrapper(type, man);
						// Insertion must use the comparer returned by the search, or later binary
						// searches on this list would meet an unsorted order.
						ValneVo.Insert(ref manWrapList, invManWrap, index, comparer);
					}
				}
			}
			// Records flagged deleted are skipped unless showDeleted is set. Records that compare
			// equal by UPC collapse into the first item wrapper.
			for(int i=0; i < upcs.Length; i++) {
				if (!showDeleted && upcs[i].isDeleted)
					continue;

				IComparer<InvManWrapper> invManWrapComp = null;
				int invIndex = 0;
				InvManWrapper wrap = getMatchingManWrap(type, manWrapList, upcs[i], ref invIndex, out invManWrapComp);
				if (wrap == null) {
					wrap = new InvManWrapper(type, new Manufacturer(upcs[i].manid, upcs[i].manufacturer, ""));
					ValneVo.Insert(ref manWrapList, wrap, invIndex, invManWrapComp);
				}
				// Frame mode nests manufacturer, collection, item; other modes go straight from
				// manufacturer to item.
				if (type.Equals(InventoryItemType.Frame)) {
					IComparer<CollectionWrapper> collWrapComp = null;
					int collIndex = 0;
					CollectionWrapper collWrap = null;
					collWrap = getMatchingCollWrap(wrap.collWrapList, upcs[i], ref collIndex, out collWrapComp);
					if (collWrap == null) {
						collWrap = new CollectionWrapper(upcs[i].collection);
						ValneVo.Insert(ref wrap.collWrapList, collWrap, collIndex, collWrapComp);
					}

					IComparer<InventoryItemWrapper> itemWrapComp = null;
					int itemIndex = 0;
					InventoryItemWrapper itemWrap = null;
					// Within a collection the item is found by UPC order; a wrapper built from the
					// record alone starts with no transactions.
					itemWrap = getMatchingFrameWrap(collWrap.itemWrapList, upcs[i], ref itemIndex, out itemWrapComp);
					if (itemWrap == null) {
						itemWrap = new InventoryItemWrapper(upcs[i]);
						ValneVo.Insert(ref collWrap.itemWrapList, itemWrap, itemIndex, itemWrapComp);
					}
				} else {
					// Non-Frame path: items hang directly under the manufacturer's sorted item
					// list.
					IComparer<InventoryItemWrapper> itemWrapComp = null;
					int itemIndex = 0;
					InventoryItemWrapper itemWrap = null;
					itemWrap = getMatchingFrameWrap(wrap.itemWrapList, upcs[i], ref itemIndex, out itemWrapComp);
					if (itemWrap == null) {
						itemWrap = new InventoryItemWrapper(upcs[i]);
						ValneVo.Insert(ref wrap.itemWrapList, itemWrap, itemIndex, itemWrapComp);
					}
				}
			}
			// Second pass attaches sales. Example: with locid 3, empid empty and insid 0, a
			// transaction at location 3 passes whatever its employee or insurer, while one at
			// location 5 is ignored.
			if (trans != null) {
				for (int i = 0; i < trans.Length; i++) {
					if ((locid == 0 || locid == trans[i].locid) && (empid.Count == 0 || empid.Contains(trans[i].optiid)) && (insid == 0 || insid == trans[i].insid)) {
						InventoryClass item = null;
						// The cast requires upcs to actually be a Frame array at run time;
						// otherwise it throws InvalidCastException.
						item = Frame.getFrame(trans[i], (Frame[])upcs, admin);

						// An item resolved from a transaction is skipped under the same deleted
						// rule as the first pass.
						if (!showDeleted && item.isDeleted)
							continue;

						IComparer<InvManWrapper> invManWrapComp = null;
						int invIndex = 0;
						InvManWrapper wrap = getMatchingManWrap(type, manWrapList, item, ref invIndex, out invManWrapComp);
						if (wrap == null) {
							wrap = new InvManWrapper(type, new Manufacturer(item.manid, item.manufacturer, ""));
							ValneVo.Insert(ref manWrapList, wrap, invIndex, invManWrapComp);
						}

						if (type.Equals(InventoryItemType.Frame)) {
							IComparer<CollectionWrapper> collWrapComp = null;
							int collIndex = 0;
							CollectionWrapper collWrap = null;
							collWrap = getMatchingCollWrap(wrap.collWrapList, item, ref collIndex, out collWrapComp);
							if (collWrap == null) {
								collWrap = new CollectionWrapper(item.collection);
								ValneVo.Insert(ref wrap.collWrapList, collWrap, collIndex, collWrapComp);
							}

							IComparer<InventoryItemWrapper> itemWrapComp = null;
							int itemIndex = 0;
							InventoryItemWrapper itemWrap = null;
							// If the item already exists, the transaction is appended to it.
							// Otherwise a new item wrapper is created already holding this
							// transaction.
							itemWrap = getMatchingFrameWrap(collWrap.itemWrapList, item, ref itemIndex, out itemWrapComp);
							if (itemWrap == null) {
								itemWrap = new InventoryItemWrapper(item, trans[i]);
								ValneVo.Insert(ref collWrap.itemWrapList, itemWrap, itemIndex, itemWrapComp);
							} else {
								// Repeated sales of the same item accumulate here, one
								// TransWrapper per transaction.
								ValneVo.Add(ref itemWrap.transList, new TransWrapper(trans[i]));
							}
						} else {
							IComparer<InventoryItemWrapper> itemWrapComp = null;
							int itemIndex = 0;
							InventoryItemWrapper itemWrap = null;
							itemWrap = getMatchingFrameWrap(wrap.itemWrapList, item, ref itemIndex, out itemWrapComp);
							if (itemWrap == null) {
								itemWrap = new InventoryItemWrapper(item, trans[i]);
								ValneVo.Insert(ref wrap.itemWrapList, itemWrap, itemIndex, itemWrapComp);
							} else {
								ValneVo.Add(ref itemWrap.transList, new TransWrapper(trans[i]));
							}
						}
					}
				}
			}
			// The grand profit must be known before per-node stats are computed, since every
			// node's calculateStats is given it.
			totalProfit = calculateTotalProfit(manWrapList);
			stats = calculateAllStats(manWrapList, locid, totalProfit);
		}
		/// <summary>
		/// Recomputes every manufacturer's stats, then its margin, and sums them into a fresh
		/// total. A null or empty list returns an empty InventoryStats.
		/// </summary>
		public static InventoryStats calculateAllStats(List<InvManWrapper> manWrapList, int locid, long totalProfit) {
			InventoryStats stats = new InventoryStats();
			if (ValneVo.NotNullOrEmpty(manWrapList)) {
				foreach (InvManWrapper manWrap in manWrapList) {
					manWrap.calculateStats(locid, totalProfit);
					// Margin is computed on each manufacturer's own totals before those totals are
					// added into the grand total.
					manWrap.stats.calculateMargin();
					stats.addStats(manWrap.stats);
				}
			}
			return stats;
		}
		/// <summary>
		/// Replaces this.stats rather than adding to it, so a repeated call does not double the
		/// counts. Each child's margin is computed before its stats are added in.
		/// </summary>
		public void calculateStats(int locid, long totalProfit) {
			this.stats = new InventoryStats();
			// Equals on the nullable compares its value; when invType is null it returns false and
			// the item branch runs.
			if (invType.Equals(InventoryItemType.Frame)) {
				if (ValneVo.NotNullOrEmpty(this.collWrapList)) {
					foreach (CollectionWrapper collWrap in this.collWrapList) {
						InventoryStats collwrapStats = collWrap.calculateStats(locid, totalProfit);
						collwrapStats.calculateMargin();
						this.stats.addStats(collwrapStats);
					}
				}
			} else {
				if (ValneVo.NotNullOrEmpty(this.itemWrapList)) {
					foreach (InventoryItemWrapper itemWrap in this.itemWrapList) {
						InventoryStats itemwrapStats = itemWrap.calculateStats(locid, totalProfit);
						itemwrapStats.calculateMargin();
						this.stats.addStats(itemwrapStats);
					}
				}
			}
		}
		/// <summary>
		/// Sum of each manufacturer's collection profits; a null or empty list yields 0.
		/// </summary>
		public static long calculateTotalProfit(List<InvManWrapper> manWrapList) {
			long profit = 0;
			if (ValneVo.NotNullOrEmpty(manWrapList)) {
				foreach (InvManWrapper manWrap in manWrapList)
					profit += manWrap.calculateTotalProfit();
			}
			return profit;
		}
		/// <summary>
		/// Reads only collWrapList, so a wrapper without collections, as in non-Frame mode,
		/// contributes 0.
		/// </summary>
		public long calculateTotalProfit() {
			long profit = 0;
			if (ValneVo.NotNullOrEmpty(this.collWrapList)) {
				foreach (CollectionWrapper collWrap in this.collWrapList)
					profit += collWrap.calculateTotalProfit();
			}
			return profit;
		}
		/// <summary>
		/// Wraps item in a temporary InventoryItemWrapper as the search key, and itemWrapList must
		/// be non-null. On a miss it returns null and leaves the negative insertion hint in index.
		/// </summary>
		public static InventoryItemWrapper getMatchingFrameWrap(List<InventoryItemWrapper> itemWrapList, InventoryClass item, ref int index, out IComparer<InventoryItemWrapper> comparer) {
			comparer = InventoryItemWrapper.CompareUpc();
			InventoryItemWrapper wrap = new InventoryItemWrapper(item);
			index = itemWrapList.BinarySearch(wrap, InventoryItemWrapper.CompareUpc());
			if (index < 0) {
				return null;
			}
			return itemWrapList[index];
		}
		/// <summary>
		/// Searches by collection name using a probe built from item.collection; the out comparer
		/// is the one the caller must insert with.
		/// </summary>
		public static CollectionWrapper getMatchingCollWrap(List<CollectionWrapper> collWrapList, InventoryClass item, ref int index, out IComparer<CollectionWrapper> comparer) {
			comparer = CollectionWrapper.CompareName();
			CollectionWrapper wrap = new CollectionWrapper(item.collection);
			index = collWrapList.BinarySearch(wrap, new CollectionWrapper.ComparerClasses.CompareName());
			if (index < 0)
				return null;
			return collWrapList[index];
		}
		/// <summary>
		/// Returns null without searching when the list is null or empty or item is null; index
		/// then keeps the caller's value and comparer stays null.
		/// </summary>
		public static InvManWrapper getMatchingManWrap(InventoryItemType type, List<InvManWrapper> wrapList, InventoryClass item, ref int index, out IComparer<InvManWrapper> comparer) {
			comparer = null;
			if (!ValneVo.NotNullOrEmpty(wrapList) || item == null) 
				return null;

			// Frame-mode lists are ordered by CompareAllFrame (type, manid, name) and other lists
			// by CompareAllUpc (manid, type, name). The same mode must be used for every search
			// and insert on one list.
			if (type.Equals(InventoryItemType.Frame)) {
				comparer = InvManWrapper.CompareAllFrame();
				// CompareAllFrame reads only the probe's man; the collection and item wrappers
				// around it do not affect the search.
				InventoryItemWrapper itemWrap = new InventoryItemWrapper(item);
				CollectionWrapper collWrap = new CollectionWrapper(itemWrap);
				InvManWrapper wrap = new InvManWrapper(collWrap, new Manufacturer(item.manid, item.manufacturer, item.manufacturerType));
				index = wrapList.BinarySearch(wrap, InvManWrapper.CompareAllFrame());
				// BinarySearch gives a non-negative index only on a hit, so a miss falls through
				// to the null return.
				if (index >= 0 && index < wrapList.Count)
					return wrapList[index];
			} else {
				comparer = InvManWrapper.CompareAllUpc();
				InvManWrapper wrap = new InvManWrapper(item);
				index = wrapList.BinarySearch(wrap, InvManWrapper.CompareAllUpc());
				if (index >= 0 && index < wrapList.Count)
					return wrapList[index];
			}
			return null;
		}
		/// <summary>
		/// Same search as the item overload but keyed on a Manufacturer; used while seeding from
		/// manuList.
		/// </summary>
		public static InvManWrapper getMatchingManWrap(InventoryItemType type, List<InvManWrapper> wrapList, Manufacturer manu, ref int index, out IComparer<InvManWrapper> comparer) {
			comparer = null;
			if (!ValneVo.NotNullOrEmpty(wrapList) || manu == null)
				return null;

			if (type.Equals(InventoryItemType.Frame)) {
				comparer = InvManWrapper.CompareAllFrame();
				// Frame mode still uses the item-list constructor for its probe, which is harmless
				// because CompareAllFrame reads only man.
				InvManWrapper wrap = new InvManWrapper(manu);
				index = wrapList.BinarySearch(wrap, InvManWrapper.CompareAllFrame());
				if (index >= 0 && index < wrapList.Count)
					return wrapList[index];
			} else {
				comparer = InvManWrapper.CompareAllUpc();
				InvManWrapper wrap = new InvManWrapper(manu);
				index = wrapList.BinarySearch(wrap, InvManWrapper.CompareAllUpc());
				if (index >= 0 && index < wrapList.Count)
					return wrapList[index];
			}
			return null;
		}
		#endregion

		#region Excel
		/// <summary>
		/// Row levels of the report, each mapped to its own font in createCellStyle.
		/// </summary>
		public enum ExcelTypeFormat {
			Headers,
			ManName,
			ManData,
			CollName,
			CollData,
			SeriesName,
			SeriesData,
			TransName,
			TransData
		}
		/// <summary>
		/// Int sets no number format in createCellStyle; only Money and Percent do.
		/// </summary>
		public enum ExcelDataFormat {
			Int,
			Money,
			Percent
		}
		
		/// <summary>
		/// Builds a new style and font on each call, so convertToDataTable creates its styles once
		/// and reuses them per row. Fonts shrink by level: manufacturer 14 pt Arial bold,
		/// collection 12 pt Calibri bold, series 10 pt and transaction 8 pt Calibri. The Name and
		/// Data variants of a level share a font.
		/// </summary>
		public static ICellStyle createCellStyle(IWorkbook workbook, ExcelTypeFormat type, ExcelDataFormat? dataType) {
			ICellStyle workCS = workbook.CreateCellStyle();
			IFont font = workbook.CreateFont();

			if (type.Equals(ExcelTypeFormat.Headers)) {
				workCS.BorderBottom = BorderStyle.Thin;
				font.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
				workCS.SetFont(font);
			} else if (type.Equals(ExcelTypeFormat.ManName)) {
				font.FontName = "Arial";
				font.Boldweight = (short)FontBoldWeight.Bold;
				font.FontHeightInPoints = 14;
			} else if (type.Equals(ExcelTypeFormat.ManData)) {
				font.FontName = "Arial";
				font.Boldweight = (short)FontBoldWeight.Bold;
				font.FontHeightInPoints = 14;
			} else if (type.Equals(ExcelTypeFormat.CollName)) {
				font.FontName = "Calibri";
				font.Boldweight = (short)FontBoldWeight.Bold;
				font.FontHeightInPoints = 12;
			} else if (type.Equals(ExcelTypeFormat.CollData)) {
				font.FontName = "Calibri";
				font.Boldweight = (short)FontBoldWeight.Bold;
				font.FontHeightInPoints = 12;
			} else if (type.Equals(ExcelTypeFormat.SeriesName)) {
				font.FontName = "Calibri";
				font.FontHeightInPoints = 10;
			} else if (type.Equals(ExcelTypeFormat.SeriesData)) {
				font.FontName = "Calibri";
				font.FontHeightInPoints = 10;
			} else if (type.Equals(ExcelTypeFormat.TransName)) {
				font.FontName = "Calibri";
				font.FontHeightInPoints = 8;
			} else if (type.Equals(ExcelTypeFormat.TransData)) {
				font.FontName = "Calibri";
				font.FontHeightInPoints = 8;
			}


			// Money uses the built-in "0.00" format and Percent uses "0.00%", which shows a stored
			// 0.25 as 25.00%.
			if (dataType != null) {
				if (dataType.Equals(ExcelDataFormat.Money)) {
					workCS.DataFormat = NPOI.HSSF.UserModel.HSSFDataFormat.GetBuiltinFormat("0.00");
				} else if (dataType.Equals(ExcelDataFormat.Percent)) {
					workCS.DataFormat = NPOI.HSSF.UserModel.HSSFDataFormat.GetBuiltinFormat("0.00%");
				}
			}
			workCS.SetFont(font);
			return workCS;
		}
		/// <summary>
		/// Exports with no audit entry.
		/// </summary>
		public static void createExcelWb(List<InvManWrapper> manWrapList, int locid) {
			createExcelWb(manWrapList, locid, (AuditLog_RecordAction.AddWrapper)null);
		}
		/// <summary>
		/// Wraps the single audit entry in a list through ValneVo.Add and defers to the list
		/// overload.
		/// </summary>
		public static void createExcelWb(List<InvManWrapper> manWrapList, int locid, AuditLog_RecordAction.AddWrapper alAddWrap) {
			List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
			ValneVo.Add(ref alAddWrapList, alAddWrap);
			createExcelWb(manWrapList, locid, alAddWrapList);
		}
		/// <summary>
		/// Single-sheet workbook; the sheet name also becomes the DataTable name.
		/// </summary>
		public static void createExcelWb(List<InvManWrapper> manWrapList, int locid, List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
			string sheetName = "Frame Inventory Report";

			ExcelWorkbook excelWb = new ExcelWorkbook();
			List<List<ICellStyle>> formattingList = null;
			DataTable dt = convertToDataTable(manWrapList, sheetName, excelWb, ref formattingList, locid);
			excelWb.addSheet(dt, sheetName, formattingList,null,null);

			bool userWarn = false;
			// An audit copy action is recorded only when outputFile sets userWarn.
			excelWb.outputFile("Frames Inventory Report", out userWarn);
			if (userWarn)
				AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Copy, "Copying", "to Excel file");
		}
		/// <summary>
		/// Exports every location with no audit entry.
		/// </summary>
		public static void createExcelWbAllLocs(NORMETOAdmin admin, List<InvManWrapper> manWrapContList) {
			createExcelWbAllLocs(admin, manWrapContList, (AuditLog_RecordAction.AddWrapper)null);
		}
		public static void createExcelWbAllLocs(NORMETOAdmin admin, List<InvManWrapper> manWrapContList, AuditLog_RecordAction.AddWrapper alAddWrap) {
			List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
			ValneVo.Add(ref alAddWrapList,alAddWrap);
			createExcelWbAllLocs(admin, manWrapContList, alAddWrapList);
		}
		/// <summary>
		/// One sheet per container wrapper, each built from that container's manufacturer list and
		/// location.
		/// </summary>
		public static void createExcelWbAllLocs(NORMETOAdmin admin, List<InvManWrapper> manWrapContList, List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
			ExcelWorkbook excelWb = new ExcelWorkbook();
			if (ValneVo.NotNullOrEmpty(manWrapContList)) {
				foreach (InvManWrapper wrap in manWrapContList) {
					string locName = admin.getLocationName(wrap.locid);
					createSheetDataTable(excelWb, wrap.manWrapList, locName, wrap.locid);
				}
			}
			bool userWarn = false;
			excelWb.outputFile("Frames Inventory Report", out userWarn);	
			if (userWarn)
				AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Copy, "Copying", "to Excel file");
		}
		/// <summary>
		/// Example: locid 0 gives "FIR - All Locations"; locid 3 with name "Main" gives "FIR -
		/// Location 3: Main".
		/// </summary>
		public static void createSheetDataTable(ExcelWorkbook excelWb, List<InvManWrapper> manWrapList, string locName, int locid) {
			string sheetName = "FIR";
			if (locid == 0)
				sheetName += " - All Locations";
			else
				sheetName = sheetName + " - Location " + locid.ToString() + ": " + locName;

			List<List<ICellStyle>> formattingList = null;
			DataTable dt = convertToDataTable(manWrapList, sheetName, excelWb, ref formattingList, locid);
			excelWb.addSheet(dt, sheetName, formattingList,null,null);
		}
		/// <summary>
		/// Needs stats already computed on every manufacturer and collection; series rows recompute
		/// item stats here instead. formatArray is replaced, and entry i holds the cell styles for
		/// row i, so a row and its style list must always be added together.
		/// </summary>
		public static DataTable convertToDataTable(List<InvManWrapper> manWrapList, string sheetName, ExcelWorkbook excelWb, ref List<List<ICellStyle>> formatArray, int locid) {
			// Sixteen styles: a name style plus Int, Money and Percent data styles for each of the
			// four row levels.
			ICellStyle manNameCS = createCellStyle(excelWb.Workbook, ExcelTypeFormat.ManName, null);
			ICellStyle manDataCSInt = createCellStyle(excelWb.Workbook, ExcelTypeFormat.ManData, ExcelDataFormat.Int);
			ICellStyle manDataCSMoney = createCellStyle(excelWb.Workbook, ExcelTypeFormat.ManData, ExcelDataFormat.Money);
			ICellStyle manDataCSPercent = createCellStyle(excelWb.Workbook, ExcelTypeFormat.ManData, ExcelDataFormat.Percent);
			ICellStyle collNameCS = createCellStyle(excelWb.Workbook, ExcelTypeFormat.CollName, null);
			ICellStyle collDataCSInt = createCellStyle(excelWb.Workbook, ExcelTypeFormat.CollData, ExcelDataFormat.Int);
			ICellStyle collDataCSMoney = createCellStyle(excelWb.Workbook, ExcelTypeFormat.CollData, ExcelDataFormat.Money);
			ICellStyle collDataCSPercent = createCellStyle(excelWb.Workbook, ExcelTypeFormat.CollData, ExcelDataFormat.Percent);
			ICellStyle seriesNameCS = createCellStyle(excelWb.Workbook, ExcelTypeFormat.SeriesName, null);
			ICellStyle seriesDataCSInt = createCellStyle(excelWb.Workbook, ExcelTypeFormat.SeriesData, ExcelDataFormat.Int);
			ICellStyle seriesDataCSMoney = createCellStyle(excelWb.Workbook, ExcelTypeFormat.SeriesData, ExcelDataFormat.Money);
			ICellStyle seriesDataCSPercent = createCellStyle(excelWb.Workbook, ExcelTypeFormat.SeriesData, ExcelDataFormat.Percent);
			ICellStyle transNameCS = createCellStyle(excelWb.Workbook, ExcelTypeFormat.TransName, null);
			ICellStyle transDataCSInt = createCellStyle(excelWb.Workbook, ExcelTypeFormat.TransData, ExcelDataFormat.Int);
			ICellStyle transDataCSMoney = createCellStyle(excelWb.Workbook, ExcelTypeFormat.TransData, ExcelDataFormat.Money);
			ICellStyle transDataCSPercent = createCellStyle(excelWb.Workbook, ExcelTypeFormat.TransData, ExcelDataFormat.Percent);

			formatArray = new List<List<ICellStyle>>();

			// Columns 0 to 15 are referenced by position below, in the style index arrays and the
			// csList name slots, so adding or reordering columns shifts them.
			DataTable dt = new DataTable(excelWb.escapeSheetName(sheetName));
			List<DataColumn> columns = new List<DataColumn>();
			columns.Add(new DataColumn("Location ID", typeof(string)));
			columns.Add(new DataColumn("Manufacturer", typeof(string)));
			columns.Add(new DataColumn("Collection", typeof(string)));
			columns.Add(new DataColumn("Series", typeof(string)));
			columns.Add(new DataColumn("Transaction (ID)", typeof(int)));
			columns.Add(new DataColumn("Quantity Sold", typeof(int)));
			columns.Add(new DataColumn("Quantity Avail.", typeof(int)));
			columns.Add(new DataColumn("Quantity ReOrder", typeof(int)));
			columns.Add(new DataColumn("Total Cost", typeof(double)));
			columns.Add(new DataColumn("Total Price", typeof(double)));
			columns.Add(new DataColumn("Patient Balance", typeof(double)));
			columns.Add(new DataColumn("Insurance Balance", typeof(double)));
			columns.Add(new DataColumn("Gross Profits", typeof(double)));
			columns.Add(new DataColumn("Margin", typeof(double)));
			columns.Add(new DataColumn("Avg. Profits", typeof(double)));
			columns.Add(new DataColumn("%Total", typeof(double)));

			DataColumn[] dcArray = columns.ToArray();
			dt.Columns.AddRange(dcArray);

			// Positions in the column list that receive each level's Int, Money and Percent data
			// styles. Columns not named here, apart from the level's own name column, get a null
			// style.
			int[] manCSindBase = { 5, 6 };
			int[] manCSindBase2 = { 7,8,9,10,11,13 };
			int[] manCSindBase3 = { 12,14 };

			// Sum of the stored manufacturer stats; only its profit is used, as the total passed
			// to series-level calculateStats.
			InventoryStats allStats = new InventoryStats();
			if (ValneVo.NotNullOrEmpty(manWrapList)) {
				foreach (InvManWrapper manWrap in manWrapList)
					allStats.addStats(manWrap.stats);
			}

			if (ValneVo.NotNullOrEmpty(manWrapList)) {
				foreach (InvManWrapper directReferal in manWrapList) {

					// A list sized to the column count and filled with null, so only the name slot
					// and the indexed data columns carry a style.
					List<ICellStyle> csList = ValneVo.getListWithNull<ICellStyle>(columns.Count);
					csList[1] = manNameCS;
					ValneVo.fillListWithObj<ICellStyle>(csList, manDataCSInt, manCSindBase);
					ValneVo.fillListWithObj<ICellStyle>(csList, manDataCSMoney, manCSindBase2);
					ValneVo.fillListWithObj<ICellStyle>(csList, manDataCSPercent, manCSindBase3);

					formatArray.Add(csList);


					DataRow dr = dt.NewRow();
					// A null or empty name is written as "UNKNOWN".
					if (!string.IsNullOrEmpty(directReferal.man.name))
						dr["Manufacturer"] = directReferal.man.name;
					else
						dr["Manufacturer"] = "UNKNOWN";

					dr["Quantity Sold"] = directReferal.stats.quantSold;
					dr["Quantity Avail."] = directReferal.stats.quantAvail;
					dr["Quantity ReOrder"] = directReferal.stats.reOrder;
					dr["Total Cost"] = NORMETOAdmin.getMoneyDouble(directReferal.stats.cost);
					dr["Total Price"] = NORMETOAdmin.getMoneyDouble(directReferal.stats.amt_tot);
					dr["Patient Balance"] = NORMETOAdmin.getMoneyDouble(directReferal.stats.pat_tot);
					dr["Insurance Balance"] = NORMETOAdmin.getMoneyDouble(directReferal.stats.ins_tot);
					dr["Gross Profits"] = NORMETOAdmin.getMoneyDouble(directReferal.stats.profit);
					// Margin and percent-of-total are divided by 100, so a stored 25 becomes 0.25.
					dr["Margin"] = directReferal.stats.margin / 100.0;
					dr["Avg. Profits"] = NORMETOAdmin.getMoneyDouble(directReferal.stats.aveProfit);
					dr["%Total"] = directReferal.stats.percentTotal / 100.0;
					dt.Rows.Add(dr);


					// Only collWrapList is walked, so in non-Frame mode just the manufacturer rows
					// appear. Rows come out depth-first: manufacturer, then each collection
					// followed by its series and their transactions.
					if (ValneVo.NotNullOrEmpty(directReferal.collWrapList)) {
						foreach (CollectionWrapper collWrap in directReferal.collWrapList) {
							List<ICellStyle> csList2 = ValneVo.getListWithNull<ICellStyle>(columns.Count);
							csList2[2] = collNameCS;

							ValneVo.fillListWithObj<ICellStyle>(csList2, collDataCSInt, manCSindBase);
							ValneVo.fillListWithObj<ICellStyle>(csList2, collDataCSMoney, manCSindBase2);
							ValneVo.fillListWithObj<ICellStyle>(csList2, collDataCSPercent, manCSindBase3);

							formatArray.Add(csList2);

							DataRow dr2 = dt.NewRow();
							if (!string.IsNullOrEmpty(collWrap.collection))
								dr2["Collection"] = collWrap.collection;
							else
								dr2["Collection"] = "UNKNOWN";

							dr2["Quantity ReOrder"] = collWrap.stats.reOrder;
							dr2["Quantity Sold"] = collWrap.stats.quantSold;
							dr2["Quantity Avail."] = collWrap.stats.quantAvail;
							dr2["Total Cost"] = NORMETOAdmin.getMoneyDouble(collWrap.stats.cost);
							dr2["Total Price"] = NORMETOAdmin.getMoneyDouble(collWrap.stats.amt_tot);
							dr2["Patient Balance"] = NORMETOAdmin.getMoneyDouble(collWrap.stats.pat_tot);
							dr2["Insurance Balance"] = NORMETOAdmin.getMoneyDouble(collWrap.stats.ins_tot);
							dr2["Gross Profits"] = NORMETOAdmin.getMoneyDouble(collWrap.stats.profit);
							dr2["Margin"] = collWrap.stats.margin / 100.0;
							dr2["Avg. Profits"] = NORMETOAdmin.getMoneyDouble(collWrap.stats.aveProfit);
							dr2["%Total"] = collWrap.stats.percentTotal / 100.0;

							dt.Rows.Add(dr2);

							if (ValneVo.NotNullOrEmpty(collWrap.itemWrapList)) {
								foreach (InventoryItemWrapper frame in collWrap.itemWrapList) {

									List<ICellStyle> csList3 = ValneVo.getListWithNull<ICellStyle>(columns.Count);
									csList3[3] = seriesNameCS;

									ValneVo.fillListWithObj<ICellStyle>(csList3, seriesDataCSInt, manCSindBase);
									ValneVo.fillListWithObj<ICellStyle>(csList3, seriesDataCSMoney, manCSindBase2);
									ValneVo.fillListWithObj<ICellStyle>(csList3, seriesDataCSPercent, manCSindBase3);

									formatArray.Add(csList3);

									DataRow dr3 = dt.NewRow();
									if (!string.IsNullOrEmpty(frame.itemClass.name))
										dr3["Series"] = frame.itemClass.name;
									else
										dr3["Series"] = "UNKNOWN";


									// Item stats are recalculated here rather than read from a
									// stored field.
									InventoryStats stats = frame.calculateStats(locid,allStats.profit);

									dr3["Quantity Sold"] = stats.quantSold;
									dr3["Quantity Avail."] = stats.quantAvail;
									dr3["Quantity ReOrder"] = stats.reOrder;
									dr3["Total Cost"] = NORMETOAdmin.getMoneyDouble(stats.cost);
									dr3["Total Price"] = NORMETOAdmin.getMoneyDouble(stats.amt_tot);
									dr3["Patient Balance"] = NORMETOAdmin.getMoneyDouble(stats.pat_tot);
									dr3["Insurance Balance"] = NORMETOAdmin.getMoneyDouble(stats.ins_tot);
									dr3["Gross Profits"] = NORMETOAdmin.getMoneyDouble(stats.profit);
									dr3["Margin"] = stats.margin / 100.0;
									dr3["Avg. Profits"] = NORMETOAdmin.getMoneyDouble(stats.aveProfit);
									dr3["%Total"] = stats.percentTotal / 100.0;

									dt.Rows.Add(dr3);

									if (ValneVo.NotNullOrEmpty(frame.transList)) {
										foreach (TransWrapper wrap in frame.transList) {
											// Transaction wrappers without a Trans are skipped
											// before their style list is added, keeping rows and
											// styles aligned.
											if (wrap.trans == null)
												continue;
											List<ICellStyle> csList4 = ValneVo.getListWithNull<ICellStyle>(columns.Count);
											csList4[4] = transNameCS;

											ValneVo.fillListWithObj<ICellStyle>(csList4, transDataCSInt, manCSindBase);
											ValneVo.fillListWithObj<ICellStyle>(csList4, transDataCSMoney, manCSindBase2);
											ValneVo.fillListWithObj<ICellStyle>(csList4, transDataCSPercent, manCSindBase3);


											formatArray.Add(csList4);


											Trans trans = wrap.trans;
											DataRow dr4 = dt.NewRow();
											dr4["Transaction (ID)"] = trans.invoiceid.ToString();

											dr4["Quantity Sold"] = wrap.stats.quantSold;
											dr4["Quantity Avail."] = wrap.stats.quantAvail;
											dr4["Quantity ReOrder"] = wrap.stats.reOrder;
											dr4["Total Cost"] = NORMETOAdmin.getMoneyDouble(wrap.stats.cost);
											dr4["Total Price"] = NORMETOAdmin.getMoneyDouble(wrap.stats.amt_tot);
											dr4["Patient Balance"] = NORMETOAdmin.getMoneyDouble(wrap.stats.pat_tot);
											dr4["Insurance Balance"] = NORMETOAdmin.getMoneyDouble(wrap.stats.ins_tot);
											dr4["Gross Profits"] = NORMETOAdmin.getMoneyDouble(wrap.stats.profit);
											dr4["Margin"] = wrap.stats.margin / 100.0;

											// Avg. Profits is left empty on transaction rows.
											dr4["%Total"] = wrap.stats.percentTotal / 100.0;
											dt.Rows.Add(dr4);
										}
									}
								}
							}
						}
					}
				}
			}
			return dt;
		}
		#endregion

		#region Comparers
		/// <summary>
		/// Each comparer is created on first request and then cached in a static field, so later
		/// callers get the same instance.
		/// </summary>
		[NonSerialized]
		private static IComparer<InvManWrapper> ManidComparer;
		public static IComparer<InvManWrapper> CompareManid() {
			if (InvManWrapper.ManidComparer == null)
				InvManWrapper.ManidComparer = new ComparerClasses.CompareManid();
			return InvManWrapper.ManidComparer;
		}
		[NonSerialized]
		private static IComparer<InvManWrapper> NameComparer;
		public static IComparer<InvManWrapper> CompareName() {
			if (InvManWrapper.NameComparer == null)
				InvManWrapper.NameComparer = new ComparerClasses.CompareName();
			return InvManWrapper.NameComparer;
		}
		[NonSerialized]
		private static IComparer<InvManWrapper> AllUpcComparer;
		public static IComparer<InvManWrapper> CompareAllUpc() {
			if (InvManWrapper.AllUpcComparer == null)
				InvManWrapper.AllUpcComparer = new ComparerClasses.CompareAllUpc();
			return InvManWrapper.AllUpcComparer;
		}
		[NonSerialized]
		private static IComparer<InvManWrapper> AllFrameComparer;
		public static IComparer<InvManWrapper> CompareAllFrame() {
			if (InvManWrapper.AllFrameComparer == null)
				InvManWrapper.AllFrameComparer = new ComparerClasses.CompareAllFrame();
			return InvManWrapper.AllFrameComparer;
		}
		[NonSerialized]
		private static IComparer<InvManWrapper> ItemCountUpcComparer;
		public static IComparer<InvManWrapper> CompareItemCountUpc() {
			if (InvManWrapper.ItemCountUpcComparer == null)
				InvManWrapper.ItemCountUpcComparer = new ComparerClasses.CompareItemCountUpc();
			return InvManWrapper.ItemCountUpcComparer;
		}
		[NonSerialized]
		private static IComparer<InvManWrapper> ItemCountFrameComparer;
		public static IComparer<InvManWrapper> CompareItemCountFrame() {
			if (InvManWrapper.ItemCountFrameComparer == null)
				InvManWrapper.ItemCountFrameComparer = new ComparerClasses.CompareItemCountFrame();
			return InvManWrapper.ItemCountFrameComparer;
		}
		/// <summary>
		/// Orderings for manufacturer lists; the lookups in this class use CompareAllFrame and
		/// CompareAllUpc.
		/// </summary>
		public class ComparerClasses {
			/// <summary>
			/// Ascending by manid only.
			/// </summary>
			public class CompareManid : IComparer<InvManWrapper> {
				public int Compare(InvManWrapper invManWrapA, InvManWrapper invManWrapB) {
					return invManWrapA.man.manid.CompareTo(invManWrapB.man.manid);
				}
			}
			/// <summary>
			/// Null names sort before any name; otherwise string.CompareTo decides, which is
			/// culture-sensitive.
			/// </summary>
			public class CompareName : IComparer<InvManWrapper> {
				public int Compare(InvManWrapper invManWrapA, InvManWrapper invManWrapB) {
					if (invManWrapA.man.name == null) {
						if (invManWrapB.man.name == null)
							return 0;
						else
							return -1;
					} else {
						if (invManWrapB.man.name == null)
							return 1;
						else
							return invManWrapA.man.name.CompareTo(invManWrapB.man.name);
					}
				}
			}
			/// <summary>
			/// Orders by manid, then manufacturer type, then name; two wrappers are equal only when
			/// all three match.
			/// </summary>
			public class CompareAllUpc : IComparer<InvManWrapper> {
				public int Compare(InvManWrapper wrapA, InvManWrapper wrapB) {
					int orderOfComparison = wrapA.man.manid.CompareTo(wrapB.man.manid);
					if (orderOfComparison != 0)
						return orderOfComparison;
					orderOfComparison = wrapA.man.type.CompareTo(wrapB.man.type);
					if (orderOfComparison != 0)
						return orderOfComparison;
					return wrapA.man.name.CompareTo(wrapB.man.name);
				}
			}
			/// <summary>
			/// Null manufacturers come first, then the order is type, manid and name, with null
			/// names before non-null ones.
			/// </summary>
			public class CompareAllFrame : IComparer<InvManWrapper> {
				public int Compare(InvManWrapper wrapA, InvManWrapper wrapB) {
					if(wrapA.man == null) {
						if(wrapB.man == null)
							return 0;
						else
							return -1;
					} else {
						if(wrapB.man == null)
							return 1;
						else {
							int orderOfComparison = wrapA.man.type.CompareTo(wrapB.man.type);
							if (orderOfComparison != 0)
								return orderOfComparison;
							orderOfComparison = wrapA.man.manid.CompareTo(wrapB.man.manid);
							if (orderOfComparison != 0)
								return orderOfComparison;
							if (wrapA.man.name == null) {
								if (wrapB.man.name == null)
									return 0;
								else
									return -1;
							} else {
								if (wrapB.man.name == null)
									return 1;
								else
									return wrapA.man.name.CompareTo(wrapB.man.name);
							}
						}
					}
				}
			}
			/// <summary>
			/// Null item lists come first, then ascending by item count.
			/// </summary>
			public class CompareItemCountUpc : IComparer<InvManWrapper> {
				public int Compare(InvManWrapper wrapA, InvManWrapper wrapB) {
					if (wrapA.itemWrapList == null) {
						if (wrapB.itemWrapList == null)
							return 0;
						else
							return -1;
					} else {
						if (wrapB.itemWrapList == null)
							return 1;
						else
							return wrapA.itemWrapList.Count.CompareTo(wrapB.itemWrapList.Count);
					}
				}
			}
			/// <summary>
			/// Reversed compared with CompareItemCountUpc: more collections come first and null
			/// collection lists last, since B's count is compared to A's.
			/// </summary>
			public class CompareItemCountFrame : IComparer<InvManWrapper> {
				public int Compare(InvManWrapper wrapA, InvManWrapper wrapB) {
					if (wrapA.collWrapList == null) {
						if (wrapB.collWrapList == null)
							return 0;
						else
							return 1;
					} else {
						if (wrapB.collWrapList == null)
							return -1;
						else
							return wrapB.collWrapList.Count.CompareTo(wrapA.collWrapList.Count);
					}
				}
			}
		}
		#endregion
	}
}
