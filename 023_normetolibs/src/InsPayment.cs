/*
 * Represents one payment on a service line: a pay date, coded amounts and adjustment details, from
 * which the read-only properties compute totals anew on each read. Totals from Amounts pick
 * entries by code ("D" for paid, "billed" for billed), and totals from PaymentDetails pick by
 * group and reason codes. The constructor creates all three members, so every total starts at
 * zero.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs{
    [Serializable]
    public class InsPayment{
        private SelectableObject pd;
        private List<InsPaymentDetail> ipd;
        private List<SelectableObject> a;

        public InsPayment(){
            ipd=new List<InsPaymentDetail>();
            a=new List<SelectableObject>();
            pd=new SelectableObject();
        }

        public SelectableObject PayDate{
            get{return pd;}
            set{pd=value;}
        }

        public List<InsPaymentDetail> PaymentDetails{
            get{return ipd;}
            set{ipd=value;}
        }

        public List<SelectableObject> Amounts{
            get{return a;}
            set{a=value;}
        }

        public decimal PaidAmount{
            get{
                decimal totalPaidAmount=0;
                // Entries with any code other than "D" are skipped; with none, the result is 0.
                foreach(SelectableObject so in Amounts)
			        if("D".Equals(so.Code))
				        totalPaidAmount+=((decimal)so.Data);
                return totalPaidAmount;
            }
        }

        public decimal AllowedAmount{
            get{
                decimal totalAllowedAmount=0;
                bool allowfound=false;
                // Each CO/45 detail overwrites the running value rather than adding to it, so only
                // the last one counts: billed 100 with CO/45 details of 20 then 30 gives 70.
                // Without any such detail the allowed amount equals the billed amount.
                foreach(InsPaymentDetail ipddudes in PaymentDetails){
			        if(ipddudes.Group.Equals("CO")&&ipddudes.Reason.Equals("45")){
                        totalAllowedAmount=BilledAmount-ipddudes.Amount;
                        allowfound=true;
			        }
                }
                if(allowfound)
			        return totalAllowedAmount;
		        return BilledAmount;
            }
        }

        public decimal BilledAmount{
            get{
                decimal totalBilledAmount=0;
		        foreach(SelectableObject so in Amounts)
			        if("billed".Equals(so.Code))
				        totalBilledAmount+=((decimal)so.Data);
		        return totalBilledAmount;
            }
        }

        /// <summary>
        /// Sums details in group "PR" with reason "1"; the next two properties do the same for
        /// reasons "2" and "3". The string literal comes first, so a null Group or Reason just
        /// fails the match.
        /// </summary>
        public decimal DeductibleAmount{
            get{
                decimal totalDeductibleAmount=0;
		        foreach(InsPaymentDetail dudes in PaymentDetails)
			        if("PR".Equals(dudes.Group)&&"1".Equals(dudes.Reason))
				        totalDeductibleAmount+=dudes.Amount;
		        return totalDeductibleAmount;
            }
        }

        public decimal CoInsuranceAmount{
            get{
                decimal totalCoInsuranceAmount=0;
		        foreach(InsPaymentDetail dudes in PaymentDetails)
			        if("PR".Equals(dudes.Group)&&"2".Equals(dudes.Reason))
				        totalCoInsuranceAmount+=dudes.Amount;
		        return totalCoInsuranceAmount;
            }
        }

        public decimal CoPayAmount{
            get{
                decimal totalCoPayAmount=0;
		        foreach(InsPaymentDetail dudes in PaymentDetails)
			        if("PR".Equals(dudes.Group) && "3".Equals(dudes.Reason))
				        totalCoPayAmount+=dudes.Amount;
		        return totalCoPayAmount;
            }
        }

        /// <summary>
        /// Sums every PR detail whatever its reason, so with non-negative amounts it is at least
        /// the sum of the three totals above.
        /// </summary>
        public decimal PatientAmount{
            get{
                decimal totalPatientAmount=0;
		        foreach(InsPaymentDetail dudes in PaymentDetails)
			        if("PR".Equals(dudes.Group))
				        totalPatientAmount+=dudes.Amount;
		        return totalPatientAmount;
            }
        }

        /// <summary>
        /// Matches reason "134" in any group.
        /// </summary>
        public decimal RetainedFeesAmount{
            get{
                decimal retainedFees=0;
		        foreach(InsPaymentDetail dudes in PaymentDetails)
			        if("134".Equals(dudes.Reason))
				        retainedFees+=dudes.Amount;
		        return retainedFees;
            }
        }
    }
}
