/*
 * Pairs a Billing with an optional Billing_Mod and compares wrappers by value. Both instance
 * Equals overloads funnel into the static Equals, which settles null cases and then defers to the
 * Billing and Billing_Mod comparisons.
 */
namespace normeto.libs {
    public class BillingWrapper {
        public Billing bill;
        public Billing_Mod mod;

        public BillingWrapper() {
        }

        /// <summary>
        /// True only when a mod exists and its modifier string is non-empty.
        /// </summary>
        public bool modReady() {
            if (mod == null)
                return false;
            else if (string.IsNullOrEmpty(mod.modifier))
                return false;
            else
                return true;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override bool Equals(object obj) {
            if (obj == null)
                return false;
            else if (!(obj is BillingWrapper))
                return false;
            else
                return Equals((BillingWrapper)obj);
        }

        public bool Equals(BillingWrapper other) {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        public static bool Equals(BillingWrapper a, BillingWrapper b) {
            if (a == null && b == null)
                return true;
            else if (!(a != null || b == null) || (a != null && b == null))
                return false;
            else if (!Billing.Equals(a.bill, b.bill))
                return false;
            else if (!Billing_Mod.Equals(a.mod, b.mod))
                return false;
            else
                return true;
        }
    }
}
