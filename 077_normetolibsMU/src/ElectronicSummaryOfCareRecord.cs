/*
 * Summary-of-care record that links to an Encounter and pairs each reconciliation flag with an
 * optional date. The constructors set nothing but receiptConfirmed, so every other flag starts
 * false, every date null and encounter null until assigned.
 */
using System;

namespace normeto.libs.MU
{
    public class ElectronicSummaryOfCareRecord
    {
        public Encounter encounter;

        // SoC Received
        public bool received;
        public Nullable<DateTime> received_date;

        // MR
        public bool medicationReconciliation;
        public Nullable<DateTime> medicationReconciliation_date;

        // AR
        public bool allergyReconciliation;
        public Nullable<DateTime> allergyReconciliation_date;

        // PR
        public bool problemReconciliation;
        public Nullable<DateTime> problemReconciliation_date;

        // Receipt Confirmed
        public bool receiptConfirmed;

        public ElectronicSummaryOfCareRecord() : base()
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor, then sets only the receipt flag.
        /// </summary>
        public ElectronicSummaryOfCareRecord(bool receiptConfirmed) : this()
        {
            this.receiptConfirmed = receiptConfirmed;
        }
    }
}
