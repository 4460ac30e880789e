/*
 * Encounter record built from a start date, a provider–patient status and a referred-out count;
 * the summary-of-care and reconciliation flags start false and the record list starts null until a
 * caller fills them. The constructor overwrites the count's initializer of 0 with the value passed
 * in.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs.MU
{
    public class Encounter
    {
        public DateTime startDate;
        public ProviderPatientStatus providerPatientStatus;
        public int transferredOrReferredOutToOtherProvider_count = 0;
        public bool summaryOfCareRequested;
        public bool summaryOfCareAvailable;
        public bool summaryOfCareReceived;
        public bool summaryOfCareIncorporated;
        public bool medicationReconciliation;
        public bool allergyReconciliation;
        public bool problemReconciliation;
        public List<ElectronicSummaryOfCareRecord> electronicSummaryOfCareRecord_list;

        #region Enum
        /// <summary>
        /// No member sets a value, so each equals its declaration position (TransitionedIn 0
        /// through Historical 6); reordering the members changes those numbers.
        /// </summary>
        public enum ProviderPatientStatus
        {
            TransitionedIn,
            ReferredIn,
            New,
            SeenBefore,
            Unknown,
            Never,
            Historical
        }
        #endregion

        public Encounter(DateTime startDate, ProviderPatientStatus providerPatientStatus, int transferredOrReferredOutToOtherProviderCount)
        {
            this.startDate = startDate;
            this.providerPatientStatus = providerPatientStatus;
            this.transferredOrReferredOutToOtherProvider_count = transferredOrReferredOutToOtherProviderCount;
        }
    }
}
