/*
 * Pairs an invoice, location, account and insurance id with an optional date, and converts arrays
 * of these into Record objects.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs {
    public class TransIns {
        public int invoiceid;
        public int locid;
        public int acctid;
        public int insid;

        /// <summary>
        /// The constructor does not set this, so it stays null unless assigned after construction.
        /// </summary>
        public Insurance ins;
        public DateTime? date;

        public TransIns(int invoiceid, int locid, int acctid, int insid, DateTime? date) {
            this.invoiceid = invoiceid;
            this.locid = locid;
            this.acctid = acctid;
            this.insid = insid;
            this.date = date;
        }

        public static List<Record> ToRecords(TransIns[] tiArr) {
            List<Record> list = new List<Record>();
            if (NORMETOArray.NotNullOrEmpty(tiArr)) {
                foreach (TransIns ti in tiArr) {
                    int? locid = null;
                    int? acctid = null;
                    // Ids of zero or below become null, so a locid of 0 reaches Record as null
                    // rather than 0.
                    if (ti.locid > 0) locid = ti.locid;
                    if (ti.acctid > 0) acctid = ti.acctid;
                    list.Add(new Record(ti.date, ti, acctid, null, locid));
                }
            }
            // The list is empty, never null, when the array check fails.
            return list;
        }
    }
}
