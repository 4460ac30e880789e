/*
 * Holds an invoice's header fields plus its transaction and payment wrappers, and computes money
 * totals from them on each call. Every total walks transDataWrapList, transPayDataWrapList or
 * both, skips voided entries, and sums pat_bal, ins_bal or both. Nothing is cached, so the lists
 * must be filled before the getters are called. Balances add charge and payment amounts exactly as
 * stored, while getPaid sums payment amounts and negates the result.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendeNo
{
    public class InvoiceDataWrapper : DataWrapper
    {
        public DateTime? void_date;
        public Boolean isQuote;
        public List<Code> diagCodeList;
        public List<TransDataWrapper> transDataWrapList;
        public List<TransPayDataWrapper> transPayDataWrapList;

        public InvoiceDataWrapper()
        {
        }

        public InvoiceDataWrapper(Invoice invoice)
        {
            this.acctid = invoice.acctid;
            this.empid = invoice.empid;
            this.locid = invoice.locid;
            this.startDateTime = invoice.date.Value;
            this.void_date = invoice.void_date;
            this.isQuote = invoice.isQuote;
        }

        /// <summary>
        /// Voided status comes only from void_date being non-null; the date itself is not
        /// inspected.
        /// </summary>
        public Boolean isVoided() //use void field
        {
            return this.void_date.HasValue;
        }


        /// <summary>
        /// Collects the insid of each transaction whose insid is 1 or more, keeping the list sorted
        /// with NORMETOInt.CompareNormal. It returns null rather than an empty list when no
        /// transaction qualifies, because the list starts as null and is changed only through
        /// InsertIntoSortedList.
        /// </summary>
        public List<int> getInsidList()
        {
            List<Int32> insidList = null;
            if (ValneVo.NotNullOrEmpty(this.transDataWrapList) == true)
            {
                for (int i = 0; i < this.transDataWrapList.Count; i++)
                {
                    TransDataWrapper transDataWrap = this.transDataWrapList[i];
                    if (transDataWrap.insid >= 1)
                    {
                        ValneVo.InsertIntoSortedList(ref insidList, transDataWrap.insid, NORMETOInt.CompareNormal());
                    }
                }
            }
            return insidList;
        }

        /// <summary>
        /// Sums both shares of every non-voided charge. For example, lines with (pat 20, ins 80)
        /// and (pat 0, ins 50) give 150, while a voided line adds nothing.
        /// </summary>
        public long getTotalBilledOut()
        {
            long totalBilledOut = 0;
            if (ValneVo.NotNullOrEmpty(this.transDataWrapList) == true)
            {
                for (int i = 0; i < this.transDataWrapList.Count; i++)
                {
                    TransDataWrapper transDataWrap = this.transDataWrapList[i];
                    if (!transDataWrap.isVoid())
                    {
                        totalBilledOut += transDataWrap.pat_bal + transDataWrap.ins_bal;
                    }
                }
            }
            return totalBilledOut;
        }
        /// <summary>
        /// Patient share of non-voided charges only. Unlike getPatBalance, it ignores payments.
        /// </summary>
        public long getPatBilledOut()
        {
            long patientBilledOut = 0;
            if (ValneVo.NotNullOrEmpty(this.transDataWrapList) == true)
            {
                for (int i = 0; i < this.transDataWrapList.Count; i++)
                {
                    TransDataWrapper transDataWrap = this.transDataWrapList[i];
                    if (!transDataWrap.isVoid())
                    {
                        patientBilledOut += transDataWrap.pat_bal;
                    }
                }
            }
            return patientBilledOut;
        }
        /// <summary>
        /// Adds patient charges and the patient amounts on non-voided payment entries, as stored.
        /// For example, charges totalling 200 and a payment entry with pat_bal -150 leave 50.
        /// </summary>
        public long getPatBalance()
        {
            long patientBalance = 0;
            if (ValneVo.NotNullOrEmpty(this.transDataWrapList) == true)
            {
                for (int i = 0; i < this.transDataWrapList.Count; i++)
                {
                    TransDataWrapper transDataWrap = this.transDataWrapList[i];
                    if (!transDataWrap.isVoid())
                    {
                        patientBalance += transDataWrap.pat_bal;
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty(this.transPayDataWrapList) == true)
            {
                for (int i = 0; i < this.transPayDataWrapList.Count; i++)
                {
                    TransPayDataWrapper transPayWrap = this.transPayDataWrapList[i];
                    if (!transPayWrap.isVoided())
                    {
                        patientBalance += transPayWrap.pat_bal;
                    }
                }
            }
            return patientBalance;
        }
        /// <summary>
        /// Follows the same pattern as getPatBalance, but sums ins_bal from both lists.
        /// </summary>
        public long getInsBalance()
        {
            long insBalance = 0;
            if (ValneVo.NotNullOrEmpty(this.transDataWrapList) == true)
            {
                for (int i = 0; i < this.transDataWrapList.Count; i++)
                {
                    TransDataWrapper transDataWrap = this.transDataWrapList[i];
                    if (!transDataWrap.isVoid())
                    {
                        insBalance += transDataWrap.ins_bal;
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty(this.transPayDataWrapList) == true)
            {
                for (int i = 0; i < this.transPayDataWrapList.Count; i++)
                {
                    TransPayDataWrapper transPayWrap = this.transPayDataWrapList[i];
                    if (!transPayWrap.isVoided())
                    {
                        insBalance += transPayWrap.ins_bal;
                    }
                }
            }
            return insBalance;
        }
        public long getInsBilled(int insid)
        {
            long totalInsBilled = 0;
            if (ValneVo.NotNullOrEmpty(this.transDataWrapList) == true)
            {
                for (int i = 0; i < this.transDataWrapList.Count; i++)
                {
                    TransDataWrapper transDataWrap = this.transDataWrapList[i];
                    if (!transDataWrap.isVoid() && transDataWrap.insid == insid)
                    {
                        totalInsBilled += transDataWrap.ins_bal;
                    }
                }
            }
            return totalInsBilled;
        }
        /// <summary>
        /// Adds billed and paid amounts for one insurer. getInsPaid is added without negation, so
        /// billed 300 with a payment entry of ins_bal -250 gives 50.
        /// </summary>
        public long getInsBal(int insid)
        {
            return this.getInsBilled(insid) + this.getInsPaid(insid);
        }
        public long getInsPaid(int insid)
        {
            long totalInsPaid = 0;
            if (ValneVo.NotNullOrEmpty(this.transPayDataWrapList) == true)
            {
                for (int i = 0; i < this.transPayDataWrapList.Count; i++)
                {
                    TransPayDataWrapper transPayDataWrap = this.transPayDataWrapList[i];
                    if (!transPayDataWrap.isVoided() && transPayDataWrap.insid == insid)
                    {
                        totalInsPaid += transPayDataWrap.ins_bal;
                    }
                }
            }
            return totalInsPaid;
        }
        /// <summary>
        /// Total of all money payments, patient and insurance, returned with its sign flipped.
        /// </summary>
        public virtual long getPaid()
        {
            return this.getPaid(InvoiceDataWrapper.paidby.All, (TransP.TransPTypes)(-1));
        }
        /// <summary>
        /// get paid amount from Transp by type etc. 
        /// </summary>
        public long getPaid(InvoiceDataWrapper.paidby num, TransP.TransPTypes type)
        {
            long total = 0L;
            if (ValneVo.NotNullOrEmpty(this.transPayDataWrapList) == true)
            {
                for (int i = 0; i < this.transPayDataWrapList.Count; i++)
                {
                    TransPayDataWrapper transPayWrap = this.transPayDataWrapList[i];
                    // An entry counts when it is not voided and one of three cases holds: type is
                    // -1 and the entry is money; type equals the entry's type code; or type is -2
                    // and the entry is not money. The values -1 and -2 equal paidtype.All and
                    // paidtype.Discount.
                    if (!transPayWrap.isVoided() && ((transPayWrap.isMoney() && type.Equals((TransP.TransPTypes)(-1)) || (int)type == transPayWrap.type) || (!transPayWrap.isMoney() && type.Equals((TransP.TransPTypes)(-2)))))
                    {
                        if (num.Equals(InvoiceDataWrapper.paidby.All))
                        {
                            total += transPayWrap.ins_bal + transPayWrap.pat_bal;
                        }
                        else if (num.Equals(InvoiceDataWrapper.paidby.Patient))
                        {
                            total += transPayWrap.pat_bal;
                        }
                        else if (num.Equals(InvoiceDataWrapper.paidby.Insurance))
                        {
                            total += transPayWrap.ins_bal;
                        }
                    }
                }
            }
            // Negating turns the summed stored amounts into the paid figure. For example, an entry
            // with pat_bal -30 and ins_bal -70 gives 100 for All, 30 for Patient and 70 for
            // Insurance.
            return -total;
        }
        public virtual long getPaidIns()
        {
            return this.getPaid(InvoiceDataWrapper.paidby.Insurance, (TransP.TransPTypes)(-1));
        }
        public virtual long getPaidPat()
        {
            return this.getPaid(InvoiceDataWrapper.paidby.Patient, (TransP.TransPTypes)(-1));
        }

        /// <summary>
        /// Selects which part of each payment entry getPaid sums: both parts, pat_bal only, or
        /// ins_bal only.
        /// </summary>
        public enum paidby
        {
            All,
            Patient,
            Insurance
        }
        /// <summary>
        /// All and Discount carry the two selector values that getPaid tests for.
        /// </summary>
        public enum paidtype
        {
            All = -1,
            Cash = 0,
            CreditCard = 1,
            Check = 2,
            Insurance = 3,
            Discount = -2
        }
    }
}
