/*
 * Holds insurance and patient amounts for a fee and can rescale the insurance share by a
 * percentage.
 */
namespace normeto.libs {
    public struct FeeSchedule {
        public bool IsSet;
        public long InsEstimated;
        public long InsDiscount;
        public long PatientResponsibility;
        public long Overage;
        public long OverageDiscount;

        public FeeSchedule(long ins_est, long disc, long pat_resp, long over, long over_disc) {
            // OverageDiscount alone does not mark the schedule as set.
            this.IsSet = ins_est != 0 || disc != 0 || pat_resp != 0 || over != 0;
            this.InsEstimated = ins_est;
            this.InsDiscount = disc;
            this.PatientResponsibility = pat_resp;
            this.Overage = over;
            this.OverageDiscount = over_disc;
        }

        public void setPercentage(long percentage) {
            this.IsSet = true;
            var total = this.InsEstimated + this.InsDiscount;
            this.InsEstimated = this.InsEstimated * percentage / 100;
            // The discount absorbs the remainder so the sum is kept: 800 and 200 at 50 give 400
            // and 600, with integer division truncating.
            this.InsDiscount = total - this.InsEstimated;
        }
    }
}
