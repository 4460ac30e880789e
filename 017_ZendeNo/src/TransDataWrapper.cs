/*
 * Copies a Trans record's ids, balances and type code into a DataWrapper and answers void and
 * return questions from that type code. The constructor also looks up the transaction's bill in
 * the shared BillingCollection sorted lists and keeps that bill's group.
 */
using System;

using normeto.libs;

namespace ZendeNo
{
	public class TransDataWrapper : DataWrapper
	{
		//***********************************************************************

		public int transid;
		public int insid;
		public Int64 pat_bal;
		public Int64 ins_bal;
		public int type;

		/// <summary>
		/// Stays -1 when getBillCodeForTrans finds no bill, so -1 means no bill category.
		/// </summary>
		public short billCode_billCategory = -1;

		//***********************************************************************

		public TransDataWrapper()
		{
		}

		public TransDataWrapper(Trans trans)
		{
			transid = trans.transid;
			insid = trans.insid;
			pat_bal = trans.pat_bal;
			ins_bal = trans.ins_bal;
			type = trans.type;

			Billing transBill = Trans.getBillCodeForTrans(trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
			if (transBill != null) {
				billCode_billCategory = transBill.group;
			}

		}

		//***********************************************************************

		public virtual bool isVoid()
		{
			// Type 6 appears here and in isReturn, so a type-6 transaction answers true to both.
			if ((type == 1) ||
				(type == 3) ||
				(type == 6)) {
				return true;
			}
			else {
				return false;
			}

		}

		public bool isReturn()
		{
			if ((type == 5) ||
				(type == 6)) {
				return true;
			}
			else {
				return false;
			}
		}

		//***********************************************************************

	} // END public class TransDataWrapper : DataWrapper
}
