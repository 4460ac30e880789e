/*
 * Models one yearly registration record and works out a registration status from a sorted history
 * of such records. expire_date is derived rather than stored. The static helpers read only the
 * last array element, so callers must pass records ordered oldest to newest. clone copies every
 * stored field, including the public id, into a new instance.
 */
using System;

namespace normeto.libs {
    public class AMA {
        public int physicians { get; set; }
        public DateTime? date { get; set; }
        public DateTime? start_date { get; set; }
        /// <summary>
        /// Set to start_date plus one year, but only when the record has zero physicians and a
        /// named employee, or a paid date after year 2000. Otherwise it is null. Example:
        /// physicians 2, paid 2021-03-01 and start_date 2021-01-15 give 2022-01-15. The same record
        /// with paid null gives null, even though start_date is set.
        /// </summary>
        public DateTime? expire_date {
            get {
                return ((physicians == 0 && !string.IsNullOrEmpty(employee)) || (paid != null && paid.Value.Year > 2000)) ? (start_date == null ? (DateTime?)null : start_date.Value.AddYears(1)) : (DateTime?) null;
            }
        }
        public string employee { get; set; }
        public string staff { get; set; }
        public DateTime? paid { get; set; }
        public string notes { get; set; }
        public string invoiceid { get; set; }
        public int id;
        public enum amaStatus { Unregistered, Unpaid, Requires_Attestation, Active, Requires_ReAttestation, Waiting_On_Invoice }
        /// <summary>
        /// The branch taken depends on the last record's expire_date. An unexpired date checks
        /// employee, then payment, then invoice. An expired date returns Requires_ReAttestation. A
        /// null date, or one in year 2010 or earlier, falls back to the physicians, employee and
        /// invoice checks, and otherwise returns Unregistered.
        /// </summary>
        public static amaStatus getStatusFromSortedArray(AMA[] amas) {
            if (amas == null || amas.Length == 0)
                return amaStatus.Unregistered;
            else {
                AMA last_one = amas[amas.Length - 1];
                // A DateTime.Compare result of -1 means now is still before the expiry. An expiry
                // exactly equal to now matches neither this test nor the expired test, so it drops
                // to the final block.
                if (last_one.expire_date != null && DateTime.Compare(DateTime.Now, (DateTime)last_one.expire_date) == -1 && last_one.expire_date.Value.Year > 2010) {
                    if (string.IsNullOrEmpty(last_one.employee))
                        return amaStatus.Requires_Attestation;
                    else if (last_one.physicians == 0 || (last_one.paid != null && last_one.paid.Value.Year > 2010))
                        return amaStatus.Active;
                    else if (string.IsNullOrEmpty(last_one.invoiceid)) return amaStatus.Waiting_On_Invoice;
                    else if (last_one.physicians > 0) return amaStatus.Unpaid;
                    else return amaStatus.Requires_ReAttestation;
                }
                else if (last_one.expire_date != null && DateTime.Compare(DateTime.Now, (DateTime)last_one.expire_date) == 1 && last_one.expire_date.Value.Year > 2010)
                    return amaStatus.Requires_ReAttestation;
                else {
                    if (last_one.physicians > 0) {
                        if (string.IsNullOrEmpty(last_one.employee)) return amaStatus.Requires_Attestation;
                        else if (last_one.physicians > 0) {
                            if (string.IsNullOrEmpty(last_one.invoiceid)) return amaStatus.Waiting_On_Invoice;
                            else return amaStatus.Unpaid;
                        }
                    }
                    return amaStatus.Unregistered;
                }
            }
        }

        /// <summary>
        /// When stat is Requires_ReAttestation and the last record has an expire_date, returns
        /// whole days since that expiry. Otherwise it returns whole days since the last record's
        /// date. The int cast truncates, so 1.9 days gives 1. A null or empty array gives 0.
        /// </summary>
        public static int getDateExpiredFromSortedArray(AMA[] amas, amaStatus stat) {
            if (amas == null || amas.Length == 0)
                return 0;
            else {
                if (stat == amaStatus.Requires_ReAttestation && amas[amas.Length - 1].expire_date != null) {
                    return (int)DateTime.Now.Subtract((DateTime)amas[amas.Length - 1].expire_date).TotalDays;
                }
                else return (int)DateTime.Now.Subtract((DateTime)amas[amas.Length - 1].date).TotalDays;
            }
        }

        public AMA clone() {
            AMA cloned = new AMA();
            cloned.id = id;
            cloned.physicians = physicians;
            cloned.date = date;
            cloned.start_date = start_date;
            cloned.staff = staff;
            cloned.employee = employee;
            cloned.paid = paid;
            cloned.notes = notes;
            cloned.invoiceid = invoiceid;
            return cloned;
        }
    }
}
