/*
 * Holds one payment adjustment as a group code, a reason code and a decimal amount, which
 * InsPayment filters and sums into its totals.
 */
using System;

namespace normeto.libs{
    [Serializable]
    public class InsPaymentDetail{
        private string c;
        private string r;
        private decimal a;
        public string Group{
            get{return c;}
            set{c=value;}
        }

        public string Reason{
            get{return r;}
            set{r=value;}
        }

        public decimal Amount{
            get{return a;}
            set{a=value;}
        }
    }
}
