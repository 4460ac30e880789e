/*
 * Pairs one TransP transaction with the InvoiceDataWrapper it belongs to, so transactions can be
 * totalled and sorted by employee, location, date and invoice. The constructor takes invoice,
 * account, employee and location from the invoice wrapper, and the date and transaction id from
 * the TransP. getPaid, getCredit and getAdjustment each turn the two balances into one amount for
 * their own type codes and return 0 for others, while the is… methods classify the type code.
 * Static accessors create each nested comparer on first request and reuse it, and every comparer
 * chains field comparisons and breaks remaining ties on id.
 */
using System;
using System.Collections.Generic;

using normeto.libs;
using normeto.opti.utilities;

namespace ZendeNo
{
	public class TransPayDataWrapper : DataWrapper
	{
		//***********************************************************************

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static System.Collections.Generic.IComparer<TransPayDataWrapper> InvoiceIdComparer;
		/// <summary>
		/// Comparer caches; each stays null until its Compare… accessor is first called.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static System.Collections.Generic.IComparer<TransPayDataWrapper> StartDateTimeAndInvoiceIdAndIdComparer;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static System.Collections.Generic.IComparer<TransPayDataWrapper> EmpidAndStartDateTimeAndInvoiceIdAndIdComparer;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static System.Collections.Generic.IComparer<TransPayDataWrapper> LocidAndStartDateTimeAndInvoiceIdAndIdComparer;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static System.Collections.Generic.IComparer<TransPayDataWrapper> EmpidAndLocidAndStartDateTimeAndInvoiceIdAndIdComparer;

		//***********************************************************************

		public long invoiceId = 0;

		/// <summary>
		/// Copied from the TransP; getPaid, getCredit and getAdjustment negate and add pat_bal and
		/// ins_bal.
		/// </summary>
		public int insid;
		public Int64 pat_bal;
		public Int64 ins_bal;
		public int type;

		public InvoiceDataWrapper invDataWrap = null;

		//***********************************************************************

		public TransPayDataWrapper()
		{
		}

		public TransPayDataWrapper(TransP transPay, InvoiceDataWrapper invDataWrap)
		{
			// invDataWrap is dereferenced here, so a null invoice wrapper cannot be passed.
			this.invoiceId = invDataWrap.id;
			this.acctid = invDataWrap.acctid;
			this.empid = invDataWrap.empid;
			this.locid = invDataWrap.locid;

			// The explicit cast requires transPay.day to hold a date value.
			this.startDateTime = (DateTime)transPay.day;
			// The transaction id becomes the wrapper's id, the last tie-breaker in every chained
			// comparer.
			this.id = transPay.transid;

			this.insid = transPay.insid;
			this.pat_bal = transPay.pat_bal;
			this.ins_bal = transPay.ins_bal;
			this.type = transPay.type;

			// Keeps the invoice wrapper the fields above were copied from.
			this.invDataWrap = invDataWrap;
		}

		//***********************************************************************

		public Int64 getPaid()
		{
			if (type == 0 ||
				type == 1 ||
				type == 2 ||
				type == 3 ||
				type == 21 ||
				type == 22 ||
				type == 25 ||
				type == 26)
			{
				// Both balances are negated and summed: pat_bal -3000 and ins_bal -2000 give 5000.
				return (-pat_bal - ins_bal);
			}
			else {
				return 0;
			}
		}

		public Int64 getCredit()
		{
			// Only types 4 and 11 count as credit, using the same negated sum.
			if (type == 4 ||
					type == 11) {
				return (-pat_bal - ins_bal);
			}
			else {
				return 0;
			}
		}

		public Int64 getAdjustment()
		{
			// Only type 5 counts as an adjustment.
			if (type == 5) {
				return (-pat_bal - ins_bal);
			}
			else {
				return 0;
			}
		}

		public bool isTransfer()
		{
			// Type 6 is a transfer and is not among the types getPaid counts.
			if (type == 6) {
				return true;
			}
			if (type == 13 ||
				type == 14) {

				// This is a temporary transfer a pending transfer. We don't know if it will stay where it is or get transferred on to another place.
				// So ignore these.
				return true;
			}

			if (type == 8 ||
				type == 9) {
				// These are transfers that mirror each other.
				return true;
			}

			if (type == 23 ||
				 type == 24) {
				// These are transfers that mirror each other.
				return true;
			}

			// Any other code, including voided codes above 999, is not a transfer.
			return false;
		}

		//***********************************************************************

		public virtual bool isVoided()
		{
			// Voided codes never match the small type codes listed in getPaid, getCredit,
			// getAdjustment or isMoney, so a voided row adds 0 to each total.
			return (type > 999);
		}

		//***********************************************************************

		public bool isFinaceCharge()
		{
			// Only type 20 is a finance charge.
			if (type == 20) {
				return true;
			}
			else {
				return false;
			}
		}

		public bool isMoney()
		{
			// The same eight type codes that getPaid sums, listed in another order.
			if (type == 0 ||
				type == 2 ||
				type == 1 ||
				type == 22 ||
				type == 3 ||
				type == 21 ||
				type == 25 ||
				type == 26
				) {
				return true;
			}
			else {
				return false;
			}
		}

		//***********************************************************************

		public static IComparer<TransPayDataWrapper> CompareInvoiceId()
		{
			// Created on the first call and returned on every later call.
			if (InvoiceIdComparer == null) {
				InvoiceIdComparer = new ComparerClasses.CompareInvoiceId();
			}
			return InvoiceIdComparer;
		}

		public static IComparer<TransPayDataWrapper> CompareStartDateTimeAndInvoiceIdAndId()
		{
			if (StartDateTimeAndInvoiceIdAndIdComparer == null) {
				StartDateTimeAndInvoiceIdAndIdComparer = new ComparerClasses.CompareStartDateTimeAndInvoiceIdAndId();
			}
			return StartDateTimeAndInvoiceIdAndIdComparer;
		}

		public static IComparer<TransPayDataWrapper> CompareEmpidAndStartDateTimeAndInvoiceIdAndId()
		{
			if (EmpidAndStartDateTimeAndInvoiceIdAndIdComparer == null) {
				EmpidAndStartDateTimeAndInvoiceIdAndIdComparer = new ComparerClasses.CompareEmpidAndStartDateTimeAndInvoiceIdAndId();
			}
			return EmpidAndStartDateTimeAndInvoiceIdAndIdComparer;
		}

		public static IComparer<TransPayDataWrapper> CompareLocidAndStartDateTimeAndInvoiceIdAndId()
		{
			if (LocidAndStartDateTimeAndInvoiceIdAndIdComparer == null) {
				LocidAndStartDateTimeAndInvoiceIdAndIdComparer = new ComparerClasses.CompareLocidAndStartDateTimeAndInvoiceIdAndId();
			}
			return LocidAndStartDateTimeAndInvoiceIdAndIdComparer;
		}

		public static IComparer<TransPayDataWrapper> CompareEmpidAndLocidAndStartDateTimeAndInvoiceIdAndId()
		{
			if (EmpidAndLocidAndStartDateTimeAndInvoiceIdAndIdComparer == null) {
				EmpidAndLocidAndStartDateTimeAndInvoiceIdAndIdComparer = new ComparerClasses.CompareEmpidAndLocidAndStartDateTimeAndInvoiceIdAndId();
			}
			return EmpidAndLocidAndStartDateTimeAndInvoiceIdAndIdComparer;
		}

		//***********************************************************************

		public class ComparerClasses
		{
			/// <summary>
			/// Each nested comparer's Compare just calls its static CompareStatic, so the chained
			/// comparers can reuse one another's steps without creating instances.
			/// </summary>
			public class CompareInvoiceId : IComparer<TransPayDataWrapper>
			{
				public int Compare(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					// Orders by invoiceId with the comparer returned by NORMETOLong.CompareNormal.
					IComparer<long> comparer = NORMETOLong.CompareNormal();
					return comparer.Compare(a.invoiceId, b.invoiceId);
				}
			}

			public class CompareStartDateTimeAndInvoiceIdAndId : IComparer<TransPayDataWrapper>
			{
				public int Compare(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					// Date first; for two rows on the same date, invoice 7 sorts before invoice 9,
					// and equal invoices fall to id.
					int retval = a.startDateTime.CompareTo(b.startDateTime);
					if (retval != 0) return retval;

					retval = CompareInvoiceId.CompareStatic(a, b);
					if (retval != 0) return retval;

					// Final tie-break on the transaction id copied in the constructor.
					return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
				}
			}

			public class CompareEmpidAndStartDateTimeAndInvoiceIdAndId : IComparer<TransPayDataWrapper>
			{
				public int Compare(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					// Employee first, then date, invoice id and id, so each employee's rows stay
					// together in date order.
					int retval = DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = CompareInvoiceId.CompareStatic(a, b);
					if (retval != 0) return retval;

					return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
				}
			}

			public class CompareLocidAndStartDateTimeAndInvoiceIdAndId : IComparer<TransPayDataWrapper>
			{
				public int Compare(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					// Location first, then date, invoice id and id.
					int retval = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = CompareInvoiceId.CompareStatic(a, b);
					if (retval != 0) return retval;

					return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
				}
			}

			public class CompareEmpidAndLocidAndStartDateTimeAndInvoiceIdAndId : IComparer<TransPayDataWrapper>
			{
				public int Compare(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(TransPayDataWrapper a, TransPayDataWrapper b)
				{
					// Employee, then location within the employee, then date, invoice id and id.
					int retval = DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
					if (retval != 0) return retval;

					retval = CompareInvoiceId.CompareStatic(a, b);
					if (retval != 0) return retval;

					return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
				}
			}

		}// END public class ComparerClasses




	}
}
