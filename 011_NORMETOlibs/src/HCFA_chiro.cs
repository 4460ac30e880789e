/*
 * Claim-form variant holding a transaction list; its base gets a null invoice.
 */
using System.Collections;

namespace normeto.libs {
    public class HCFA_chiro : HCFA
    {
        public ArrayList trans;
        public HCFA_chiro(int ins_num, Patient p, ArrayList trans) : base(ins_num, p, null)
        {
            this.trans = trans;
        }
    }
}
