/*
 * Holds invoice payment rows and a wrapper that prices sale rows against inventory. TransWrapper
 * takes a Trans, copies its balances and return flag, and calculateStats and calculateTotalProfit
 * turn it into cost, profit and margin figures from an item's pprice. TransP is a row of
 * trans_pay. Its scalar columns are fields, and its links, original ids, details, card and check
 * data are tags inside its xml string, read and rewritten through CNIcomponent. Its type code
 * decides how it is displayed, which totals it feeds, and whether it counts as voided (type raised
 * by 1000). The comparers and the sorted SQL column list are built lazily and cached in static
 * fields shared by all instances.
 */
using normeto;
using normeto.opti.utilities;
using normeto.libs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace normeto.libs
{
    /// <summary>
    /// Pairs one Trans sale row with the InventoryStats last computed for it. The remaining
    /// balances start as copies of the row's patient and insurance balances.
    /// </summary>
    public class TransWrapper
    {
        public Trans trans;
        public InventoryStats stats;
        public bool isReturn;
        public long remaining_patBal;
        public long remaining_insBal;

        /// <summary>
        /// Shared by every wrapper and filled on the first CompareTransId call.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<TransWrapper> TransIdComparer = null;

        public TransWrapper() { }

        /// <summary>
        /// A null trans is accepted. The fields then keep their defaults (false and 0), and
        /// calculateStats returns empty stats.
        /// </summary>
        public TransWrapper(Trans trans)
        {
            this.trans = trans;
            if (trans != null)
            {
                this.isReturn = trans.isReturn();
                this.remaining_patBal = trans.pat_bal;
                this.remaining_insBal = trans.ins_bal;
            }
        }

        /// <summary>
        /// Builds a new stats object on each call and stores it in the stats field, so figures
        /// never carry over between calls. Example: pat_bal 3000, ins_bal 2000, pprice 1500,
        /// quantity 2, not a return gives amt_tot 5000, cost 3000, profit 2000, quantSold 2 and
        /// margin 40.
        /// </summary>
        public InventoryStats calculateStats(InventoryClass item, long totalProfit)
        {
            stats = new InventoryStats();
            if (trans == null)
                return stats;

            stats.amt_tot = trans.pat_bal + trans.ins_bal;
            stats.pat_tot = trans.pat_bal;
            stats.ins_tot = trans.ins_bal;

            // Because stats was just created, += starts from zero here. A return makes both cost
            // and quantSold negative, so summed stats net returned units against sales.
            if (trans.isReturn())
                stats.cost += -item.pprice * trans.getQuant();
            else
                stats.cost += item.pprice * trans.getQuant();
                
            stats.profit = (stats.amt_tot) - stats.cost;

            if (trans.isReturn())
                stats.quantSold -= trans.getQuant();
            else
                stats.quantSold += trans.getQuant();

            // A zero amount total would divide by zero, so margin is forced to 0. percentTotal
            // below has no such check: a totalProfit of 0 gives a double infinity, or NaN when
            // profit is also 0.
            if (stats.amt_tot != 0)
                stats.margin = ((double)(stats.profit) / (double)stats.amt_tot) * 100;
            else
                stats.margin = 0;

            stats.percentTotal = ((double)(stats.profit) / (double)totalProfit) * 100;

            return stats;
        }

        /// <summary>
        /// Returns the same figure as stats.profit from calculateStats, without building stats. If
        /// every row's percentTotal uses the sum of these figures as totalProfit, those percentages
        /// add up to 100. Unlike calculateStats, it needs trans to be non-null.
        /// </summary>
        public long calculateTotalProfit(InventoryClass item)
        {
            long cost = 0;
            if (trans.isReturn())
                cost = -item.pprice * trans.getQuant();
            else
                cost = item.pprice * trans.getQuant();

            return trans.pat_bal + trans.ins_bal - cost;
        }

        #region ComparerClasses

        public class ComparerClasses
        {
            public class CompareTransId : IComparer<TransWrapper>
            {
                public int Compare(TransWrapper a, TransWrapper b) { return CompareStatic(a, b); }
                /// <summary>
                /// Orders wrappers by trans.transid, ascending. Both wrappers and their trans must
                /// be non-null.
                /// </summary>
                public static new int CompareStatic(TransWrapper a, TransWrapper b)
                { return a.trans.transid.CompareTo(b.trans.transid); }
            }
        }

        /// <summary>
        /// Get comparer to sort array by TransWrapper.trans.transid
        /// </summary>
        public static IComparer<TransWrapper> CompareTransId()
        {
            // The comparer keeps no state of its own, so one instance is built once and reused for
            // all sorts.
            if (TransIdComparer == null)
                TransIdComparer = new ComparerClasses.CompareTransId();
            return TransIdComparer;
        }

        #endregion

    }

	/// <summary>
	/// A payment, adjustment or comment row tied to one invoice. Its meaning comes from the type
	/// code, and adding 1000 to that code marks the row voided.
	/// </summary>
	[Serializable]
	public class TransP : NORMETOObject, IEquatable<TransP>, ICloneable
	{
		/// <summary>
		/// The table the audit entries name.
		/// </summary>
		public static string tableName = "trans_pay";

		/// <summary>
		/// The sale-row codes that getPatientProfit sums. Their numbers stand nowhere in the
		/// program; they lie after the payment codes of TransPTypes (which end at 26), so no
		/// payment row is counted as a sale.
		/// </summary>
		public const int TYPE_CHARGE = 30, TYPE_IMAGE = 31, TYPE_LENS = 32, TYPE_RETAIL = 33, TYPE_SOLUTION = 34, TYPE_SPARE = 35, TYPE_VISION_REHAB = 36, TYPE_CUSTOM_SERVICE = 37;

		public int cashierid;
		
		/// <summary>
		/// Payment rows store negative balances. getPaid negates them to report a positive paid
		/// amount, and payInvoice adds them straight onto the invoice balances.
		/// </summary>
		public long ins_bal;
		
		public int insid;
		
		/// <summary>
		/// Not among the SQL columns below, so nothing here loads it from the database. It is still
		/// compared in Equals and copied in Copy.
		/// </summary>
		public DateTime? invoicedt;
		
		public int invoiceid;
		
		public long pat_bal;
		
		/// <summary>
		/// Holds a raw TransPTypes code, or that code plus 1000 once voided. Checks such as
		/// isMoney, isTransfer and getPaid compare against the plain codes, so a voided row matches
		/// none of them.
		/// </summary>
		public int type;

		/// <summary>
		/// Like invoicedt, this is not a SQL column here and is only compared and copied.
		/// </summary>
		public int invoicelocid;


		/// <summary>
		/// Aliases the inherited date, so the SQL column named day maps onto it.
		/// </summary>
		public DateTime? day
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
			}
		}

        /// <summary>
        /// Backed by the inherited nullable id. An unset or non-positive id reads as 0.
        /// </summary>
        public int transid
        {
            get
            {
				if (!id.HasValue || id.Value < 1)
					return 0;
				else
					return (int)id.Value;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Stored as tag ottn inside xml rather than as a column. Each get reparses the string, and
        /// each set rewrites xml.
        /// </summary>
        public long? OriginalTransTableNumber
        {
            get
            {
                return CNIcomponent.getLongNullableFromXml(xml, "ottn");
            }
            set
            {
                xml = CNIcomponent.updateXML(xml, "ottn", value);
            }
        }

        /// <summary>
        /// Stored the same way as the member above, under tag oti.
        /// </summary>
        public long? OriginalTransId
        {
            get
            {
                return CNIcomponent.getLongNullableFromXml(xml, "oti");
            }
            set
            {
                xml = CNIcomponent.updateXML(xml, "oti", value);
            }
        }

        private TransP linkedTransaction = null;
        /// <summary>
        /// When no object has been assigned, the getter parses the LinkedTrans tag as
        /// "invoiceid,transid" and fetches that row through NORMETOAdmin.Admin.GetTransP. The
        /// fetched row is returned but not stored in the field, so each such read repeats the
        /// lookup. A tag without a comma or with non-numeric parts makes int.Parse or the index
        /// throw.
        /// </summary>
        public TransP LinkedTransaction
        {
            get
            {
                if (linkedTransaction == null)
                {
                    string linkedTrans = CNIcomponent.getStrFromXML(xml, "LinkedTrans");
                    if (!string.IsNullOrEmpty(linkedTrans))
                    {
                        string[] splitTrans = linkedTrans.Split(',');
                        return NORMETOAdmin.Admin.GetTransP(int.Parse(splitTrans[0]), int.Parse(splitTrans[1]));
                    }
                }
                return linkedTransaction;
            }

            set
            {
                // Example: a row with invoice 120 and transid 7 is written as "120,7". Assigning
                // null changes only the field and leaves the tag, so the next get loads the old
                // link from xml again.
                if(value != null)
                {
                    string linkedTrans = value.invoiceid.ToString() + "," + value.transid.ToString();
                    xml = CNIcomponent.updateXML(xml, "LinkedTrans", linkedTrans);
                }
                linkedTransaction = value;
            }
        }

        private ObservableCollection<int> linkedInvoices = null;
        /// <summary>
        /// Built once from the comma list in the LinkedInvoices tag, skipping empty pieces, and
        /// then cached. The change handler is attached only after loading, so the initial Adds do
        /// not rewrite xml. Later edits to the collection flow back into xml through
        /// LinkedInvoices_CollectionChanged.
        /// </summary>
        public ObservableCollection<int> LinkedInvoices
        {
            get
            {
                if (linkedInvoices == null)
                {
                    linkedInvoices = new ObservableCollection<int>();
                    string linkedInvs = CNIcomponent.getStrFromXML(xml, "LinkedInvoices");
                    if (!string.IsNullOrEmpty(linkedInvs))
                    {
                        var splitInvoices = linkedInvs.Split(',').Where(s => !string.IsNullOrEmpty(s));
                        foreach (var invoice in splitInvoices)
                        {
                            linkedInvoices.Add(int.Parse(invoice));
                        }
                    }
                    linkedInvoices.CollectionChanged += LinkedInvoices_CollectionChanged;
                }
                return linkedInvoices;
            }
        }

		public TransP()
		{
		}

        /// <summary>
        /// Writes day through the date alias and sets the inherited xml and locid. invoicedt,
        /// invoicelocid and the cached links keep their defaults.
        /// </summary>
        public TransP(int transid, DateTime? day, int invoiceid, long pat_bal, long ins_bal, int insid,
            int type, string xml, int locid, int cashierid)
			: this()
		{
			this.transid = transid;
			this.day = day;
			this.invoiceid = invoiceid;
			this.pat_bal = pat_bal;
			this.ins_bal = ins_bal;
			this.type = type;
			this.insid = insid;
			this.xml = xml;
			this.locid = locid;
			this.cashierid = cashierid;
		} // constructor

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("transid: ");
			builder.Append(transid);
			builder.Append(", invoiceid: ");
			builder.Append(invoiceid);
			return builder.ToString();
		} // toString

		/// <summary>
		/// Builds a new row from this row's column values. day is reparsed from its string form
		/// through CDate.valueOf, and xml goes through String.Copy, which needs a non-null xml.
		/// invoicedt and invoicelocid are not carried over.
		/// </summary>
		public virtual TransP copy()
		{
			return new TransP(transid, CDate.valueOf(day.ToString()), invoiceid, 
				pat_bal, ins_bal, insid, type,
				String.Copy(xml), locid, cashierid);
		} // copy

		#region Equality

		/// <summary>
		/// MemberwiseClone is shallow: reference members, such as a loaded linkedInvoices
		/// collection, are shared with the original.
		/// </summary>
		public System.Object Clone()
		{
			return this.MemberwiseClone();
		}

		public override int GetHashCode()
		{
			return BaseGetHashCode();
		}

		public override bool Equals(Object obj)
		{
			if (obj == null || !(obj is TransP))
				return false;
			else
				return Equals((TransP)obj);
		}

		public bool Equals(TransP other)
		{
			if (other == null)
				return false;
			else
				return Equals(this, other);
		}

		/// <summary>
		/// Two nulls are equal, and exactly one null is unequal. Otherwise every column field is
		/// compared, plus invoicedt, invoicelocid and the two xml-held original ids, before the
		/// base comparison decides the rest.
		/// </summary>
		public static bool Equals(TransP a, TransP b)
		{
			if (a == null && b == null)
				return true;
			else if ((a != null && b == null) || (a == null && b != null))
				return false;

			// Both rows are non-null from here on.
			if (!a.ins_bal.Equals(b.ins_bal))
				return false;
			if (!a.insid.Equals(b.insid))
				return false;
			if (!Object.Equals(a.invoicedt, b.invoicedt))
				return false;
			if (!a.invoiceid.Equals(b.invoiceid))
				return false;
			if (!a.pat_bal.Equals(b.pat_bal))
				return false;
			if (!a.transid.Equals(b.transid))
				return false;
			if (!a.type.Equals(b.type))
				return false;
			if (!a.invoicelocid.Equals(b.invoicelocid))
				return false;
			if (!a.cashierid.Equals(b.cashierid))
				return false;
			if (!Object.Equals(a.OriginalTransTableNumber, b.OriginalTransTableNumber))
				return false;
			if (!Object.Equals(a.OriginalTransId, b.OriginalTransId))
				return false;

			return NORMETOObject.Equals(a, b);
		}

		/// <summary>
		/// A null source or one that is not a TransP is ignored. A TransP source is copied with
		/// copyId true and partialClone false.
		/// </summary>
		public override void Copy(NORMETOObject source)
		{
			if (source == null || !(source is TransP))
				return;

			this.Copy((TransP)source, true, false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if (source == null || !(source is TransP))
				return;

			this.Copy((TransP)source, copyId, partialClone);
		}

		/// <summary>
		/// Copies the same fields that Equals compares, then passes copyId and partialClone to
		/// BaseCopy for the inherited members. The two original-id setters write their tags into
		/// this row's current xml.
		/// </summary>
		public virtual void Copy(TransP source, bool copyId, bool partialClone)
		{
			if (source == null)
				return;

			this.ins_bal = source.ins_bal;
			this.insid = source.insid;
			this.invoicedt = source.invoicedt;
			this.invoiceid = source.invoiceid;
			this.pat_bal = source.pat_bal;
			this.transid = source.transid;
			this.type = source.type;
			this.invoicelocid = source.invoicelocid;
			this.cashierid = source.cashierid;
            this.OriginalTransTableNumber = source.OriginalTransTableNumber;
            this.OriginalTransId = source.OriginalTransId;

			this.BaseCopy(source, copyId, partialClone);
		}

		#endregion

        #region Collection Methods

        /// <summary>
        /// Keeps the LinkedInvoices tag in step with the collection. An added id equal to this
        /// row's own invoiceid is removed from the collection rather than written, and that removal
        /// raises this handler again with it in OldItems. Example: tag "5,8" with Add(9) becomes
        /// "5,8,9". Removing 5 from "5,8,9" deletes the text "5," and leaves "8,9".
        /// </summary>
        private void LinkedInvoices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            string xmlValue = CNIcomponent.getStrFromXML(xml, "LinkedInvoices");

            if (e.NewItems != null)
            {
                foreach (int newItem in e.NewItems)
                {
                    if (newItem == this.invoiceid)
                        linkedInvoices.Remove(newItem);
                    else
                    {
                        // When the tag reads back null, the first id starts the list with no
                        // leading comma.
                        if (xmlValue == null)
                            xmlValue = newItem.ToString();
                        else if (!xmlValue.Contains(newItem.ToString()))
                            xmlValue += "," + (newItem.ToString());
                    }
                }
            }

            if(e.OldItems != null)
            {
                foreach (int oldItem in e.OldItems)
                {
                    xmlValue = xmlValue.Replace(oldItem.ToString() + ",", "");
                }
            }

            // Writes the edited list back into xml, so the tag and the collection stay aligned
            // after every change.
            xml = CNIcomponent.updateXML(xml, "LinkedInvoices", xmlValue);
        }

        #endregion

        /// <summary>
        /// Returns a Trans Payment type string for a type int.
        /// </summary>
        /// <param name="type">int of type to get string for</param>
        public static String getPaymentType(int type)
		{
			
			// Codes 6 and 9 share a label, as do 13 and 14. Codes 15 to 19, negative codes and
			// voided codes (above 999) all fall to Unknown.
			switch(type)
			{
				case 0:  return "Patient: Cash";
				case 1:  return "Patient: Payment Credit Card";
				case 2:  return "Patient: Payment Check";
				case 3:  return "Insurance Check";
				case 4:  return "Other Billing Adjustment";
				case 5:  return "Misc Discount";
				case 6:  case 9:  return "Insurance Transfer";
				case 7:  return "Insurance WriteOff";
				case 8:  return "Insurance Transfer to Patient";
				case 10: return "Comment";
				case 11: return "Returned Item";
				case 12: return "Bad Check";
				case 13: case 14: return "Transfer From Other Patient";
				case 20: return "Finance Charge";
				case 21: return "Electronic Deposit";
                case 22: return "Insurance Credit Card";
				case 23: return "TransferPayment";
				case 24: return "TransferBalance";
                case 25: return "Patient Electronic Transfer";
                case 26: return "CareCredit";
				default: return "Unknown";
			}
		}

		/// <summary>
		/// Matches only the plain code 8, so a voided transfer to the patient returns false.
		/// </summary>
		public bool isTransferInsToPat()
		{
			return ((type == 8));	
		}

		/// <summary>
		/// Returns display rows of eleven cells, with text from tags a and b of the xml after the d
		/// (details) tag is removed. Row keys are spaced by ten: row 3 gives 30, and 31 for a
		/// second line. A comment (type 10) gets one line with zero amounts blank. A row with both
		/// balances non-zero gets an insurance line and a patient line. Anything else gets one line
		/// with the combined amount. A voided comment has type 1010, so it takes one of the later
		/// branches.
		/// </summary>
		public virtual string[][] getInvoiceRow(int row)
		{
			String desc = CNIcomponent.removeXML(this.xml, "d");
			if(this.type == 10)
			{
				String[][] toReturn = {
                                          new String[] {NORMETOAdmin.displayDate(this.day), "", CNIcomponent.getStrFromXML(desc, "a"), "", "", "", "", 
                                            (row * 10).ToString(), "", (this.ins_bal == 0 ? "" : NORMETOAdmin.displayMoney(this.ins_bal, false)), (this.pat_bal == 0 ? "" : NORMETOAdmin.displayMoney(this.pat_bal, false))}
                                      };
                return toReturn;
			}
            else if (this.ins_bal != 0 && this.pat_bal != 0)
            {
                String[][] toReturn = {
                                        new String[] {NORMETOAdmin.displayDate(this.day), CNIcomponent.getStrFromXML(desc, "b"), 
                                        (this.isVoided() ? "VOID " : "") + CNIcomponent.getStrFromXML(desc, "a"), "", this.insid.ToString(), NORMETOAdmin.displayMoney(this.ins_bal, false), "", (row*10).ToString(), null, null, null},
                                        new String[] {NORMETOAdmin.displayDate(this.day), "", 
                                        (this.isVoided() ? "VOID " : "") + CNIcomponent.getStrFromXML(desc, "a"), "", "", NORMETOAdmin.displayMoney(this.pat_bal, false), "", (row*10+1).ToString(), "", NORMETOAdmin.displayMoney(this.ins_bal, false), NORMETOAdmin.displayMoney(this.pat_bal, false)}
                                      };
                return toReturn;
            }
            else
            {
                String[][] toReturn = { 
                                new String[] {NORMETOAdmin.displayDate(this.day), CNIcomponent.getStrFromXML(desc, "b"), 
                                (this.isVoided() ? "VOID " : "") + CNIcomponent.getStrFromXML(desc, "a"), "", this.insid.ToString(), NORMETOAdmin.displayMoney(this.pat_bal + this.ins_bal, false), "", (row*10).ToString(), "", NORMETOAdmin.displayMoney(this.ins_bal, false), NORMETOAdmin.displayMoney(this.pat_bal, false)}
                                      };
                return toReturn;
            }
		}

		/// <summary>
		/// Returns one row of sixteen cells: the date (repeated), the description from tag a
		/// (prefixed VOID when voided), insid twice, the total, the insurance and patient amounts,
		/// and getPaid. Only plain comments blank their zero amounts. The cast of a voided comment
		/// is not Comment, so its zeros still show.
		/// </summary>
		public virtual string[][] getInvoiceRow2(int row)
		{
			string pat_bala = NORMETOAdmin.displayMoney(pat_bal, false);
			string ins_bala = NORMETOAdmin.displayMoney(ins_bal, false);
			string totalba = NORMETOAdmin.displayMoney((ins_bal + pat_bal), false);
			
			String desc = CNIcomponent.getStrFromXML(xml, "a");
            if (this.isVoided())
                desc = "VOID " + desc;
					
			TransPTypes typ = (TransPTypes)this.type;
			if(typ == TransP.TransPTypes.Comment)
			{
				if(pat_bal == 0)
					pat_bala = "";
				if(ins_bal == 0)
					ins_bala = "";
				if(pat_bal == 0 && ins_bal == 0)
					totalba = "";
			}
			
			string[][] assoArray = {new string[]{NORMETOAdmin.displayDate(day), NORMETOAdmin.displayDate(day), desc, "", "", (insid).ToString(), (insid).ToString(), totalba , ins_bala , "", pat_bala, "", "", "", NORMETOAdmin.displayDate(day), NORMETOAdmin.displayMoney(getPaid(), false) } };
            return assoArray;
			
		}

        /// <summary>
        /// For money-bearing types, returns the stored balances negated as a positive paid figure:
        /// pat_bal -5000 and ins_bal 0 give 5000. Every other type, including any voided code,
        /// gives 0.
        /// </summary>
        public long getPaid()
		{			
			TransPTypes typ = (TransPTypes)this.type;
			if(typ == TransPTypes.PatientCash || typ == TransPTypes.PatientCheck || typ == TransPTypes.PatientCreditCard || typ == TransPTypes.InsuranceCheck ||
				typ == TransPTypes.ElectronicFundsTransfer || typ == TransPTypes.InsuranceCC || typ == TransPTypes.PatientEFT || typ == TransPTypes.ExternalCredit)
			{
				return -(this.pat_bal) - this.ins_bal;
			}
			return 0;
		}

		/// <summary>
		/// Applies the same negation to billing adjustments (4) and returned items (11) only.
		/// </summary>
		public long getCredit()
		{
			TransPTypes typ = (TransPTypes)this.type;
            if (typ == TransPTypes.OtherBillingAdjustment || typ == TransPTypes.ReturnedItem)
			{
				return -this.pat_bal - this.ins_bal;
			}
			return 0;
		}

		/// <summary>
		/// Applies the same negation to misc discounts (5) only.
		/// </summary>
		public long getAdjustment()
		{
			TransPTypes typ = (TransPTypes)this.type;
			if(typ == TransPTypes.MiscDiscount)
				return -this.pat_bal - this.ins_bal;
			return 0;
		}

		/// <summary>
		/// Details live in a nested d tag that holds a numDet count and entries d0, d1 and so on.
		/// Each entry string goes to the TransPDetail constructor. With no d tag the result is an
		/// empty array, never null.
		/// </summary>
		public virtual TransPDetail[] getTransPDetails()
		{
			String det = CNIcomponent.getStrFromXML(xml, "d");
            if (det == null)
            {
                return new TransPDetail[0];
            }
            else
            {
                int numDet = CNIcomponent.getIntFromXML(det, "numDet");
                TransPDetail[] detArray = new TransPDetail[numDet];
                for (int i = 0; i < numDet; i++)
                {
                    detArray[i] = new TransPDetail(CNIcomponent.getStrFromXML(det, "d" + i));
                }
                return detArray;
            }
		}

		/// <summary>
		/// Adds TranPDetail det to this Transaction.
		/// </summary>
		/// <param name="det">detail to add</param>
		public virtual void addDetail(TransPDetail det)
		{
            // Details are not cached, so adding one rereads the whole list from xml, appends to it
            // and writes it all back.
            TransPDetail[] d = this.getTransPDetails();
            d = TransPDetail.AddTPD(d, det);
			this.setDetails(d);
		}

        /// <summary>
        /// Returns true if this is any type of transfer
        /// </summary>
        public bool isTransfer()
        {
            // True for codes 6, 8, 9, 13, 14, 23 and 24 only. A voided transfer returns false.
            if (this.type == 6)
                return true;
            else if (this.type == 13 || this.type == 14)
                return true;
            else if (this.type == 8)
                return true;
            else if (this.type == 9)
                return true;
            else if (this.type == 23)
                return true;
            else if (this.type == 24)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Voiding is stored in type itself: type 3 voided becomes 1003. Both methods below check
        /// the state first, so repeated calls never shift the code by 2000 or below its plain
        /// value.
        /// </summary>
        public virtual bool isVoided()
        {
            return type > 999;
        }
        public void VoidPayment()
        {
            if (!this.isVoided())
                type += 1000;
        }
        public void unVoidPayment()
        {
            if (this.isVoided())
                type -= 1000;
        }

        public bool isFinaceCharge()
        {
            return (type == 20);
        }

        /// <summary>
        /// Sets all Details of this Transaction to tdp.  Old detail array 
        /// is overwritten.
        /// </summary>
        /// <param name="tdp">TransPDetail array to set Details of this Transaction to</param>
        public virtual void setDetails(TransPDetail[] tdp)
		{
			this.xml = CNIcomponent.updateXML(xml, "d", TransPDetail.getXML(tdp));			
		} //setDetails

		/// <summary>
		/// Snapshots the invoice before this payment changes it, so admin.updateInv receives both
		/// the changed and the prior version. When updateBalances is true, the account balances for
		/// acctid are then refreshed. Returns the patient overpayment from the private overload.
		/// </summary>
		public long payInvoice(NORMETOAdmin admin, Invoice invoice, bool updateBalances)
		{
            Invoice copyInv = invoice.MakeCopy<Invoice>();
			long remaining = this.payInvoice(invoice);

            admin.updateInv(invoice, copyInv);
            if (updateBalances)
                admin.updateBalances(this.acctid, true);

			return remaining;
		}
        /// <summary>
        /// Same as above with account balances always refreshed.
        /// </summary>
        public long payInvoice(NORMETOAdmin admin, Invoice invoice)
        {
            return payInvoice(admin, invoice, true);
        }

		/// <summary>
		/// Example: pat_bal -7000 against an invoice patient balance of 5000. Since 7000 exceeds
		/// 5000, remaining is -2000 and the invoice's patient balance becomes -2000. When the
		/// payment fits within the balance, remaining stays 0. The insurance balance is added with
		/// no overpayment check.
		/// </summary>
		private long payInvoice(Invoice invoice)
		{
			long remaining = 0;
			invoice.addPay(this);
			if(-pat_bal > invoice.pat_balance)
			{
				remaining = this.pat_bal + invoice.pat_balance;
			}
			invoice.pat_balance += pat_bal;
			invoice.ins_balance += ins_bal;

			return remaining;
		}

		public String getCreditCardType()
		{
			String credit = null;
			// Types 1 and 26 keep the card type under tag 0, and type 22 under tag 4. Any other
			// type, or a null read, gives NONE.
			if(type == 1 || type == 26)
				credit = CNIcomponent.getStrFromXML(xml, "0");
			else if(type == 22)
				credit = CNIcomponent.getStrFromXML(xml, "4");

			if(credit == null)
				credit = "NONE";
			return credit;
		}

		public String getDesc()
		{
			// Returns an empty string instead of null, so callers can concatenate the result
			// directly.
			String desc = CNIcomponent.getStrFromXML(xml, "a");
			if(desc == null)
				return "";
			else return desc;
		}

		public bool isMoney()
		{
			// Covers the same codes as getPaid (0 to 3, 21, 22, 25 and 26), compared here as raw
			// ints.
			if(type == 0 || type == 2 || type == 1 || type == 22 || type == 3 || type == 21 || type == 25 || type == 26)
				return true;
			return false;
		}

		public long getFees()
		{
			return CNIcomponent.getLongFromXML(xml, "fees");
		}

        /// <summary>
        /// Always strips the claim and card tags. With all set, it also drops the online-payment
        /// and both link tags. Returns true in every case.
        /// </summary>
        public bool removeExtraInfo(bool all = false)
        {
            List<string> RemoveTags = new List<string>();
            RemoveTags.Add("Claim_Payment");
            RemoveTags.Add("CreditCardInfo");
            if (all)
            {
                RemoveTags.AddRange(new string[] { "onlinepayment", "LinkedTrans", "LinkedInvoices"});
            }

            foreach(string s in RemoveTags)
                xml = CNIcomponent.removeXML(xml, s);

			return true;
		}

        /// <summary>
        /// Deserializes the Claim_Payment tag. An empty tag, a null result, or any exception (which
        /// is logged) all give null.
        /// </summary>
        public Ins835_Claim_Payment getClaimPayment()
        {
            try
            {
                string claim835 = CNIcomponent.getStrFromXML(xml, "Claim_Payment");
                if (!string.IsNullOrEmpty(claim835))
                {
                    Ins835_Claim_Payment cp = NORMETOAdmin.Deserialize<Ins835_Claim_Payment>(claim835, true);
                    if (cp != null)
                    {
                        return cp;
                    }
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }
            return null;
        }

		/// <summary>
		/// Joins each detail's getBC with ", ". No details give an empty string.
		/// </summary>
		public String getDetailsBC()
		{
			StringBuilder outB = new StringBuilder();
			TransPDetail[] detArray = this.getTransPDetails();

			if(detArray == null) return "";

			for(int i = 0; i< detArray.Length; i++)
			{
				if(outB.Length != 0)
					outB.Append(", ");
				outB.Append(detArray[i].getBC());
			}
			return outB.ToString();
		}

		public String getCheckNum()
		{
            // Insurance checks (3) and electronic deposits (21) whose xml lacks a <t> element keep
            // the number under tag 2. Otherwise types 2, 3, 21 and 25 read tag 1, and all other
            // types give an empty string. xml must be non-null for the Contains call.
            if ((this.type == 3 || this.type == 21) && !this.xml.Contains("<t>"))
                return CNIcomponent.getStrFromXML(this.xml, "2");
            else if (this.type == 2 || this.type == 3 || this.type == 21 || this.type == 25)
                return CNIcomponent.getStrFromXML(this.xml, "1");
            else
                return "";
		}

		/// <summary>
		/// Returns the insurance amount of the first detail that reports itself empty, or 0 when
		/// none does.
		/// </summary>
		public long getUnknownDetailsIns()
		{
			TransPDetail[] details = this.getTransPDetails();
			for(int i = 0; i < details.Length; i++)
				if(details[i].isEmpty())
					return details[i].getIns();

			return 0;
		}

        /// <summary>
        /// True when the CreditCardInfo tag holds any text.
        /// </summary>
        public bool isCreditCardMachinePayment()
        {
            string instructions = CNIcomponent.getStrFromXML(this.xml, "CreditCardInfo");
            return !string.IsNullOrEmpty(instructions);
        }

		/// <summary>
		/// True when the onlinepayment tag holds any text.
		/// </summary>
		public bool isOnlinePayment()
		{
			string instructions = CNIcomponent.getStrFromXML(this.xml, "onlinepayment");
			return !string.IsNullOrEmpty(instructions);
		}

		#region IDStruct

		/// <summary>
		/// Same table name as the static tableName field.
		/// </summary>
		public override string TableName { get { return ("trans_pay"); } }

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList;

		/// <summary>
		/// Built once, lazily, with a double check around the lock. The flag is set last, after the
		/// ten columns are filled and sorted. The second check inside the lock stops a thread that
		/// was waiting from building the list again. invoicedt and invoicelocid are not among the
		/// columns.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				if(!sqlColumnList_isInit)
				{
					lock(sqlColumnList_lockObj)
					{
						if(!sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(new List<SqlColumn>(
								new SqlColumn[]{
									new SqlColumn("transid", SqlColumn.DataType.Int32), 
									new SqlColumn("invoiceid", SqlColumn.DataType.Int32), 
									new SqlColumn("day", SqlColumn.DataType.Date), 
									new SqlColumn("pat_bal", SqlColumn.DataType.Int64), 
									new SqlColumn("ins_bal", SqlColumn.DataType.Int64), 
									new SqlColumn("insid", SqlColumn.DataType.Int32), 
									new SqlColumn("type", SqlColumn.DataType.Int32), 
									new SqlColumn("xml", SqlColumn.DataType.String), 
									new SqlColumn("locid", SqlColumn.DataType.Int32), 
									new SqlColumn("cashierid", SqlColumn.DataType.Int32)
								}));

							// Sorting by name means the order of the literal above does not
							// matter.
							normeto.opti.utilities.ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}

				return sqlColumnList;
			}
		}

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static bool sqlColumnList_isInit = false;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();

		[System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList
		{
			get 
			{
				return SqlColumnListStatic;
			}
		}

        /// <summary>
        /// Identifies a row by transid and invoiceid together, both tagged as Type.Id.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();

                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, transid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, invoiceid));

                return idList;
            }
        }

		/// <summary>
		/// Each listed column takes a value only when it arrives as the exact boxed type expected
		/// (int, long or DateTime). Anything else, such as DBNull or a different numeric width,
		/// resets the member to 0 or to new DateTime() rather than null. xml, locid and any other
		/// column go to the base handler.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch(col.name)
			{
				case "transid":
					if(colVal.value != null && colVal.value is int)
						this.transid = (int)colVal.value;
					else this.transid = 0;
					break;
				case "invoiceid":
					if(colVal.value != null && colVal.value is int)
						this.invoiceid = (int)colVal.value;
					else this.invoiceid = 0;
					break;
				case "day":
					if(colVal.value != null && colVal.value is DateTime)
						this.day = (DateTime)colVal.value;
					else this.day = new DateTime();
					break;
				case "pat_bal":
					if(colVal.value != null && colVal.value is long)
						this.pat_bal = (long)colVal.value;
					else this.pat_bal = 0;
					break;
				case "ins_bal":
					if(colVal.value != null && colVal.value is long)
						this.ins_bal = (long)colVal.value;
					else this.ins_bal = 0;
					break;
				case "insid":
					if(colVal.value != null && colVal.value is int)
						this.insid = (int)colVal.value;
					else this.insid = 0;
					break;
				case "type":
					if(colVal.value != null && colVal.value is int)
						this.type = (int)colVal.value;
					else this.type = 0;
					break;
				case "cashierid":
					if(colVal.value != null && colVal.value is int)
						this.cashierid = (int)colVal.value;
					else this.cashierid = 0;
					break;
				default:
					this.setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		}

		protected override void deserialize<T>(string xml)
		{
		}

		#endregion

        #region Comparers
        /// <summary>
        /// Cached like TransWrapper's comparer and shared by all TransP instances.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<TransP> InvoiceIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<TransP> TransIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<TransP> InvoiceIdAndTransIdComparer = null;

        public class ComparerClasses
        {
            public class CompareInvoiceId : IComparer<TransP>
            {
                public int Compare(TransP a, TransP b) { return CompareStatic(a, b); }
                public static new int CompareStatic(TransP a, TransP b)
                { return a.invoiceid.CompareTo(b.invoiceid); }
            }
            public class CompareTransId : IComparer<TransP>
            {
                public int Compare(TransP a, TransP b) { return CompareStatic(a, b); }
                public static new int CompareStatic(TransP a, TransP b)
                { return a.transid.CompareTo(b.transid); }
            }
            public class CompareInvoiceIdAndTransId : IComparer<TransP>
            {
                public int Compare(TransP a, TransP b) { return CompareStatic(a, b); }
                /// <summary>
                /// Orders by invoiceid first, then by transid within the same invoice, through the
                /// cached comparers.
                /// </summary>
                public static new int CompareStatic(TransP a, TransP b)
                {
                    int invCompare = TransP.CompareInvoiceId().Compare(a, b);
                    if (invCompare != 0)
                        return invCompare;
                    else
                        return TransP.CompareTransId().Compare(a, b);
                }
            }
        }

        /// <summary>
        /// Get comparer to sort array by TransP.invoiceid
        /// </summary>
        public static IComparer<TransP> CompareInvoiceId()
        {
            if (InvoiceIdComparer == null)
                InvoiceIdComparer = new ComparerClasses.CompareInvoiceId();
            return InvoiceIdComparer;
        }

        /// <summary>
        /// Get comparer to sort array by TransP.transid
        /// </summary>
        public static IComparer<TransP> CompareTransId()
        {
            if (TransIdComparer == null)
                TransIdComparer = new ComparerClasses.CompareTransId();
            return TransIdComparer;
        }

        /// <summary>
        /// Get comparer to sort array by TransP.invoiceid, then TransP.transid.
        /// </summary>
        public static IComparer<TransP> CompareInvoiceIdAndTransId()
        {
            if (InvoiceIdAndTransIdComparer == null)
                InvoiceIdAndTransIdComparer = new ComparerClasses.CompareInvoiceIdAndTransId();
            return InvoiceIdAndTransIdComparer;
        }
        #endregion

        /// <summary>
        /// Values line up with the raw codes used elsewhere. PatientCash is 0 and each unnumbered
        /// member is one more than the one before, so InsuranceTransfer is 9, Comment 10,
        /// ReturnedItem 11 and BadCheck 12. Code 13 has no member, TransferFromOtherPatient is 14,
        /// and after FinanceCharge 20 the members run from ElectronicFundsTransfer 21 to
        /// ExternalCredit 26.
        /// </summary>
        public enum TransPTypes
        {
            NotMoney_ReportOnly = -2, AllMoney_ReportOnly = -1, PatientCash, PatientCreditCard, PatientCheck, InsuranceCheck, OtherBillingAdjustment,
            MiscDiscount, InsuranceToInsuranceTransfer, InsuranceWriteOff, InsuranceTransferToPatient, InsuranceTransfer, Comment, ReturnedItem,
            BadCheck, TransferFromOtherPatient = 14, FinanceCharge = 20, ElectronicFundsTransfer, InsuranceCC, TransferPayment, TransferBalance, PatientEFT, ExternalCredit
        }
    } // class
} // namespace
